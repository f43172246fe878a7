/*
 * Drives the menu flow by toggling panels and scrolling a centering view to one of them. Each Go
 * method records the old screen in Previous, sets Current, activates origin and target panels
 * together and starts centering on the target; when the scroll lands, OnCenter deactivates every
 * panel but the centered one. ButtonBack and the Escape key route by Current and Previous. Start
 * must run before any navigation, since it fills the panel list and publishes Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Switches menu screens by activating panels and centering the scroll view on one; Current and
/// Previous hold the screen shown now and the one it came from, which back and settings routing
/// depend on.
/// </summary>
public class MainUI : MonoBehaviour
{
    public enum Windows
    {
        Main,
        LevelSelector,
        Settings,
        Game,
        Pause,
        Achievements,
        WellDone,
        Fail,
        BuyFullVersion,
    }

    #region Static

    /// <summary>
    /// Set in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static MainUI Instance { get; private set; }

    #endregion

    public UIPanel Root;
    public UIGrid Grid;
    public Windows Current { get; private set; }
    public Windows Previous { get; private set; }

    [SerializeField] private UIPanel _main;
    [SerializeField] private UIPanel _levelSelector;
    [SerializeField] private UIPanel _settings;
    [SerializeField] private UIPanel _game;
    [SerializeField] private UIPanel _pause;
    [SerializeField] private UIPanel _achievements;
    [SerializeField] private UIPanel _wellDone;
    [SerializeField] private UIPanel _fail;
    [SerializeField] private UIPanel _buyFullVersion;
    [SerializeField] private AcievementWreath achievementAnim;

    public UICenterOnChild Center;
    /// <summary>
    /// Filled once in Start; Enable and OnThemeChanged act only on panels in this list.
    /// </summary>
    private readonly List<GameObject> _panelObjects = new List<GameObject>();

    private void Start()
    {
        _panelObjects.Add(_main.gameObject);
        _panelObjects.Add(_levelSelector.gameObject);
        _panelObjects.Add(_settings.gameObject);
        _panelObjects.Add(_game.gameObject);
        _panelObjects.Add(_pause.gameObject);
        _panelObjects.Add(_achievements.gameObject);
        _panelObjects.Add(_wellDone.gameObject);
        _panelObjects.Add(_fail.gameObject);
        _panelObjects.Add(_buyFullVersion.gameObject);
        Instance = this;
        // Sizes the root clip region to the main panel while keeping its centre, so the visible
        // area matches one panel's size.
        Root.baseClipRegion = new Vector4(Root.baseClipRegion.x, Root.baseClipRegion.y, _main.width, _main.height);
        ColorTheme.OnThemeChanged += OnThemeChanged;
        OnThemeChanged(ColorTheme.CurrentTheme);
        AcievementManager.OnAchievementDone += OnAchievementDone;
        // Subscribing before the first CenterOn lets OnCenter see the result of that first
        // centering.
        Center.onCenter += OnCenter;
        Center.CenterOn(_main.transform);
    }

    private void OnDestroy()
    {
        ColorTheme.OnThemeChanged -= OnThemeChanged;
        AcievementManager.OnAchievementDone -= OnAchievementDone;
    }

    public TweenScale ButtonUndo;

    /// <summary>
    /// Runs when the scroll view settles on a child. The first report of the object named Grid
    /// recenters on the main panel and returns, with _initialCenter preventing a repeat; after that
    /// only the centered panel stays active. For example, MainMenuPlay leaves main and the level
    /// selector both on, and when centering lands on the selector, main is turned off.
    /// </summary>
    private void OnCenter(GameObject centered)
    {
        if (!_initialCenter && centered.name.Equals("Grid"))
        {
            _initialCenter = true;
            Center.CenterOn(_main.transform);
            return;
        }
        Enable(centered);
    }

    private void OnAchievementDone(List<Acievement> acievement)
    {
        // Plays the wreath animation once per achievement, in list order; an empty list plays
        // nothing.
        for (int a = 0; a < acievement.Count; a++)
        {
            achievementAnim.Play(acievement[a]);
        }
    }

    bool _initialCenter;

    /// <summary>
    /// Turns each active panel off and on again so its components run their disable and enable
    /// handlers under the new theme; inactive panels are left off.
    /// </summary>
    private void OnThemeChanged(ColorTheme.Unit newTheme)
    {
        for (int i = 0; i < _panelObjects.Count; i++)
        {
            if (!_panelObjects[i].activeSelf) continue;
            _panelObjects[i].SetActive(false);
            _panelObjects[i].SetActive(true);
        }
    }

    private void Update()
    {
        // Escape acts per screen: on Main it quits the application, in Game it pauses, in Pause it
        // resumes, on the list screens it goes back, and on WellDone or Fail it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (Current)
            {
                case Windows.Main:
                    Application.Quit();
                    break;
                case Windows.LevelSelector:
                    ButtonBack();
                    break;
                case Windows.Settings:
                    ButtonBack();
                    break;
                case Windows.Game:
                    GoPause();
                    break;
                case Windows.Pause:
                    GoResume();
                    break;
                case Windows.Achievements:
                    ButtonBack();
                    break;
                case Windows.WellDone:
                    break;
                case Windows.BuyFullVersion:
                    ButtonBack();
                    break;

            }
        }
    }

    /// <summary>
    /// Makes each panel active exactly when it appears in objs and deactivates the rest; duplicates
    /// in objs are harmless and an empty call turns every panel off. Objects outside the panel list
    /// are ignored.
    /// </summary>
    private void Enable(params GameObject[] objs)
    {
        for (int i = 0; i < _panelObjects.Count; i++)
        {
            var isActive = false;
            for (int a = 0; a < objs.Length; a++)
            {
                if (objs[a] == _panelObjects[i]) isActive = true;
            }
            _panelObjects[i].SetActive(isActive);
        }
    }

    #region Main UI Buttons
    /// <summary>
    /// Keeps the main panel on alongside the level selector so both stay visible while the view
    /// scrolls; OnCenter drops main when the scroll ends.
    /// </summary>
    public void MainMenuPlay()
    {
        // Previous is always overwritten before Current so back navigation can tell where the
        // screen was opened from.
        Previous = Current;
        Current = Windows.LevelSelector;

        Enable(_main.gameObject, _levelSelector.gameObject);
        Center.CenterOn(_levelSelector.transform);

        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    /// <summary>
    /// Reached from Main or Pause, and that origin stays active during the scroll; from any other
    /// screen the active panels are left as they are. Example: from Pause, Previous becomes Pause,
    /// and ButtonBack later returns there.
    /// </summary>
    public void GoSettings()
    {
        Previous = Current;
        Current = Windows.Settings;

        switch (Previous)
        {
            case Windows.Main:
                Enable(_main.gameObject, _settings.gameObject);
                break;
            case Windows.Pause:
                Enable(_pause.gameObject, _settings.gameObject);
                break;
        }

        Center.CenterOn(_settings.transform);

        SoundManager.Play(SoundManager.Sounds.MenuSwipe);
    }

    public void GoAchievements()
    {
        Previous = Current;
        Current = Windows.Achievements;

        Enable(_main.gameObject, _achievements.gameObject);
        Center.CenterOn(_achievements.transform);

        SoundManager.Play(SoundManager.Sounds.MenuSwipe);
    }

    public void GoBuyWindow()
    {
        Previous = Current;
        Current = Windows.BuyFullVersion;

        Enable(_main.gameObject, _buyFullVersion.gameObject);
        Center.CenterOn(_buyFullVersion.transform);

        SoundManager.Play(SoundManager.Sounds.MenuSwipe);
    }

    public void GoBuy()
    {
        SoundManager.Play(SoundManager.Sounds.ButtonClick);
        Application.OpenURL(@"https://play.google.com/store/apps/details?id=com.bradenia.shapes_full");
    }

    #endregion

    #region Level UI Buttons

    /// <summary>
    /// From Main only the game panel is enabled, as it is passed twice; from the level selector or
    /// pause the origin stays on until centering finishes.
    /// </summary>
    public void GoGame()
    {
        Previous = Current;
        Current = Windows.Game;

        switch (Previous)
        {
            case Windows.Main:
                Enable(_game.gameObject, _game.gameObject);
                break;
            case Windows.LevelSelector:
                Enable(_levelSelector.gameObject, _game.gameObject);
                break;
            case Windows.Pause:
                Enable(_pause.gameObject, _game.gameObject);
                break;
        }

        Center.CenterOn(_game.transform);

        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    public void GoPause()
    {
        Previous = Current;
        Current = Windows.Pause;

        Enable(_game.gameObject, _pause.gameObject);
        Center.CenterOn(_pause.transform);
        Game.Instance.Pause();

        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    /// <summary>
    /// Same panel change as GoRestart; the two differ only in whether the game resumes or restarts.
    /// </summary>
    public void GoResume()
    {
        Previous = Current;
        Current = Windows.Game;

        Enable(_pause.gameObject, _game.gameObject);
        Center.CenterOn(_game.transform);
        Game.Instance.Resume();

        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    public void GoRestart()
    {
        Previous = Current;
        Current = Windows.Game;

        Enable(_pause.gameObject, _game.gameObject);
        Center.CenterOn(_game.transform);
        Game.Instance.Restart();

        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    public void GoWellDone()
    {
        // Deletes the stored session before showing the result, so HasContent turns false and the
        // finished level is not offered again.
        Saved.SessionObject.Clear();
        Previous = Current;
        Current = Windows.WellDone;

        Enable(_game.gameObject, _wellDone.gameObject);
        Center.CenterOn(_wellDone.transform);

        SoundManager.Play(SoundManager.Sounds.GameWin);
    }

    public void GoSave()
    {
    }

    public void RemoveLastLine()
    {
        Game.Instance.RemoveLastLine();
    }

    #endregion

    /// <summary>
    /// Changes only Current and the scroll target, without calling Enable; panel activation is left
    /// to OnCenter when the scroll lands. For Main, Game and WellDone nothing changes, but the
    /// swipe sound still plays.
    /// </summary>
    public void ButtonBack()
    {
        switch (Current)
        {
            case Windows.LevelSelector:
                Current = Windows.Main;
                Center.CenterOn(_main.transform);
                break;

            case Windows.Settings:
                // Settings returns to whichever screen opened it, read from Previous; from pause it
                // sets Previous to Settings.
                if (Previous == Windows.Main)
                {
                    Current = Windows.Main;
                    Center.CenterOn(_main.transform);
                }
                else if (Previous == Windows.Pause)
                {
                    Previous = Current;
                    Current = Windows.Pause;
                    Center.CenterOn(_pause.transform);
                }
                break;

            case Windows.Pause:
                Current = Windows.Main;
                Center.CenterOn(_main.transform);
                // Leaving from pause also ends the running game.
                Game.Instance.Finish();
                break;

            case Windows.Achievements:
                Current = Windows.Main;
                Center.CenterOn(_main.transform);
                break;
            case Windows.Fail:
                Current = Windows.Main;
                Center.CenterOn(_main.transform);
                break;
            case Windows.BuyFullVersion:
                Current = Windows.Main;
                Center.CenterOn(_main.transform);
                break;
        }
        SoundManager.Play(SoundManager.Sounds.MenuSwipe);
    }

    public void GoShare()
    {
        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    public void GoFail()
    {
        // Like GoWellDone, drops the stored session, here before the fail sound and panel switch.
        Saved.SessionObject.Clear();
        SoundManager.Play(SoundManager.Sounds.GameFail);
        Previous = Current;
        Current = Windows.Fail;

        Enable(_game.gameObject, _fail.gameObject);
        Center.CenterOn(_fail.transform);
    }

    public void GoRestore()
    {
        // Rebuilds the level first, then enters the game screen through GoGame, which uses the
        // current screen as the origin for its panel choice.
        Game.Instance.LoadLevel();
        Instance.GoGame();
    }
}
