using UnityEngine;

/// <summary>
/// Short interface to handle the group play / continue / unlock
/// </summary>
public class UIPlayGroup : MonoBehaviour
{
    /// <summary>
    /// Refferences to buttons
    /// </summary>
    public GameObject BtPlay, BtContinue, BtUnlock;

    /// <summary>
    /// Current insntance of the singleton
    /// </summary>
    public static UIPlayGroup Instance { get; private set; }

    // Unity base functions --------------------------------------------------------

    private void Start()
    {
        Instance = this;
        // Init runs before Check, which reads HasContent.
        Saved.SessionObject.Init();

        Check();
    }

    /// <summary>
    /// Show the continue button if there is a saved session
    /// </summary>
    public void Check()
    {
        if (Saved.SessionObject.HasContent)
        {
            BtContinue.SetActive(true);
            // The play button moves up to 140 to make room for Continue, and returns to 60 when
            // Continue is hidden.
            BtPlay.transform.localPosition = new Vector3(0, 140, 0);
        }
        else
        {
            BtContinue.SetActive(false);
            BtPlay.transform.localPosition = new Vector3(0, 60, 0);
        }
    }

    public void Remove()
    {
    }
}
