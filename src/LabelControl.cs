/*
 * Copies localized text from Locale into a fixed set of UI labels once, when the root UI starts.
 */
using UnityEngine;

/// <summary>
///     Set locale value to labels and other strings, place on root UI
/// </summary>
public class LabelControl : MonoBehaviour
{
    /// <summary>
    /// Start writes to each of these fields, so each must be assigned in the inspector.
    /// </summary>
    public UILabel GameName;
    public UILabel Continue;
    public UILabel UnlockButton;
    public UILabel LevelSelector;
    public UILabel LinesLeft;
    public UILabel Pause;
    public UILabel Settings;
    public UILabel LevelDone;
    public UILabel Acievement;
    public UILabel Fail;
    public UILabel FullVersion;
    public UILabel BuyButton;
    public UILabel Themes;
    public UILabel BuyMoreLevels;
    public UILabel BuyColorThemes;
    public UILabel BuyMoreAchievements;
    public UILabel DisableTimeSensitivity;

    /// <summary>
    ///     Called once
    /// </summary>
    internal void Start()
    {
        // This runs once; labels are not refreshed if the language changes later.
        GameName.text = Locale.TextGameName();
        Continue.text = Locale.TextContinue();
        UnlockButton.text = Locale.TextUnlockButton();
        LevelSelector.text = Locale.TextLevelSelector();
        LinesLeft.text = Locale.TextLinesLeft();
        Pause.text = Locale.TextPause();
        Settings.text = Locale.TextSettings();
        LevelDone.text = Locale.TextLevelDone();
        Acievement.text = Locale.TextAcievement();
        Fail.text = Locale.TextFail();
        FullVersion.text = Locale.TextFullVersion();
        BuyButton.text = Locale.TextBuyButton();
        Themes.text = Locale.TextThemes();
        BuyMoreLevels.text = Locale.TextMoreLeves();
        BuyColorThemes.text = Locale.TextNoAds();
        BuyMoreAchievements.text = Locale.TextMoreAchievements();
        DisableTimeSensitivity.text = Locale.DisableTimeSensitivity();
    }
}
