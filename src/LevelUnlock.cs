using UnityEngine;

/// <summary>
/// Cheat: unlock all levels
/// </summary>
public class LevelUnlock : MonoBehaviour {

	// Use this for initialization
	public void Start () {

	}

    /// <summary>
    /// Marks the keys LEVEL_0 to LEVEL_98 as done. LevelsManager reads them only in Start, so the
    /// change shows on the next load.
    /// </summary>
    public void Unlock()
    {
        for (int i = 0; i < 99; i++)
        {
            PlayerPrefs.SetInt(string.Format("LEVEL_{0}", i), 1);
        }
        PlayerPrefs.Save();
    }

}
