using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     part of level selector
/// </summary>
public class LevelsPack : MonoBehaviour
{
    [SerializeField] public List<Level> Levels;


    /// <summary>
    ///     initalize pack with first level
    /// </summary>
    /// <param name="firstLevel">data base level id</param>
    public void Init(int firstLevel)
    {
        // firstLevel is 1-based, so <= includes the last level. Slots past LevelCount are left
        // untouched.
        for (var i = 0; i < Levels.Count && firstLevel + i <= LevelsManager.LevelCount; i++)
        {
            Levels[i].SetLevel(firstLevel + i);
        }
    }

    
    /// <summary>
    /// disable last levels in this pack
    /// </summary>
    /// <param name="count"></param>
    public void Disable(int count)
    {
        // Hides the last count slots of this pack. A count of 0 hides none.
        for (var i = Levels.Count - count; i < Levels.Count; i++)
        {
            Levels[i].gameObject.SetActive(false);
        }
    }
}
