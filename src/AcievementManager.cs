using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works out the achievements a finished level earns; earned ones are kept in PlayerPrefs, so
/// each is raised once
/// </summary>
public static class AcievementManager
{
    private const string TIMED_LEVELS = "TIMED_LEVELS";

    /// <summary>
    /// Raised with the achievements a completion has just earned
    /// </summary>
    public static event Action<List<Acievement>> OnAchievementDone;

    /// <summary>
    /// Call on a level's first completion, before the unit is marked done
    /// </summary>
    /// <param name="unit">completed level</param>
    public static void LevelDone(LevelsManager.LevelUnit unit)
    {
        // The unit is not marked done yet, so it is counted here.
        var done = 1;
        for (var i = 0; i < LevelsManager.LevelCount; i++)
        {
            if (LevelsManager.GetLevel(i).Done)
                done++;
        }
        // Timed levels count only when passed with the timer on.
        var timed = PlayerPrefs.GetInt(TIMED_LEVELS, 0);
        if (unit.InTime && SettingsUI.TimerActive)
            PlayerPrefs.SetInt(TIMED_LEVELS, ++timed);

        // Share_15 has no counter, so it is never earned here.
        var earned = new List<Acievement>();
        Earn(earned, Acievement.PassLevel_1, done >= 1);
        Earn(earned, Acievement.PassLevel_9, done >= 9);
        Earn(earned, Acievement.PassLevel_27, done >= 27);
        Earn(earned, Acievement.PassLevel_54, done >= 54);
        Earn(earned, Acievement.PassLevel_ALL, done >= LevelsManager.LevelCount);
        Earn(earned, Acievement.PassLevel_1_Time, timed >= 1);
        Earn(earned, Acievement.PassLevel_9_Time, timed >= 9);
        Earn(earned, Acievement.PassLevel_HARD, unit.Level == LevelsManager.LevelCount - 1);
        if (earned.Count > 0 && OnAchievementDone != null)
            OnAchievementDone(earned);
    }

    private static void Earn(List<Acievement> earned, Acievement acievement, bool reached)
    {
        var key = string.Format("ACIEVEMENT_{0}", acievement);
        if (!reached || PlayerPrefs.GetInt(key, 0) == 1)
            return;
        PlayerPrefs.SetInt(key, 1);
        earned.Add(acievement);
    }
}
