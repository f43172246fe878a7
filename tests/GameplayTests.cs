/*
 * Drives the built game through Player, which starts it as a new process, feeds it a script of
 * semicolon-separated commands and returns the printed windows, sounds, music, ad calls and shape
 * views. Open and Solve build those scripts: Open walks from the main menu into a level, and Solve
 * draws every edge of that level's solid. A Player keeps one prefs file across its Run calls, so a
 * later Run on it starts with what earlier runs saved. LastScreen cuts the output down to the
 * final window.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// One test for each thing the game does, through the example's scene and commands, each a fresh start.
/// </summary>
public class GameplayTests
{
    /// <summary>Every right line of each solid the levels cycle through (level n uses solid n % 5).</summary>
    private static readonly string[] Solids =
    {
        "AB AC AD BC BD CD",
        "AB BC CD DA AE BE CE DE",
        "AB BC CA DE EF FD AD BE CF",
        "AB BC CD DA EF FG GH HE AE BF CG DH",
        "AC AE AD AF BC BE BD BF CE ED DF FC",
    };

    /// <summary>Draw commands that solve the zero-based level.</summary>
    public static string Solve(int level)
    {
        // Each letter pair, with the space after it, becomes one draw command, so "AB AC" gives
        // "draw A B;draw A C;", and Player.Run turns the semicolons into lines. Level 7 uses the
        // third solid, since 7 % 5 is 2.
        return Regex.Replace(Solids[level % 5], @"(\w)(\w) ?", "draw $1 $2;");
    }

    private static string Open(int level, bool hint = true)
    {
        // Level buttons are labelled from 1, so Open(0) gives "click Play;click 1;click
        // HintClose;"; passing false leaves out the click on the hint's close button.
        return "click Play;click " + (level + 1) + ";" + (hint ? "click HintClose;" : "");
    }

    [Fact]
    public void StartShowsTheMainMenuWithItsLabelsMusicAndNoContinue()
    {
        var output = new Player().Run("");
        Assert.StartsWith("music: play Music", output);
        Assert.Contains("window: Main\n  label: SHAPES\n  button: Play\n  button: Unlock\n  label: BUY FULL VERSION", output);
        Assert.DoesNotContain("button: Continue", output);
    }

    [Fact]
    public void LanguageIsRussianOnBelarusianSystemsAndEnglishOnOthers()
    {
        Assert.Contains("label: ФОРМЫ", new Player().Run("", "be_BY.UTF-8"));
        Assert.Contains("label: SHAPES", new Player().Run("", "de_DE.UTF-8"));
    }

    [Fact]
    public void LevelSelectorShowsTwoFreePagesLockedAndTimedLevelsAndTurnsPages()
    {
        var output = new Player().Run("click Play;swipe 600 600 100 600;click Back");
        var selector = output.Substring(output.IndexOf("> click Play"));
        Assert.Contains("button: level\n  label: 1\n  button: level\n  label: 2\n  sprite: lock\n", selector);
        Assert.Contains("button: level_time\n  label: 6\n  sprite: lock\n", selector);
        Assert.Contains("label: 18\n", selector);
        Assert.DoesNotContain("label: 19\n", selector);
        // There are three page dots, with the second selected before the swipe and the third after
        // it, so the leftward drag of 500 pixels turns one page.
        Assert.Contains("sprite: dot\n  sprite: dot_selected\n  sprite: dot\n  button: Back\n> swipe", selector);
        Assert.Contains("sound: LevelsSwipe", selector);
        Assert.Contains("sprite: dot\n  sprite: dot\n  sprite: dot_selected\n  button: Back\n> click Back", selector);
        Assert.StartsWith("window: Main", Player.LastScreen(output));
    }

    [Fact]
    public void PlayingALevelShowsItsHintAndLinesLeftAndALockedLevelDoesNotStart()
    {
        var output = new Player().Run("click Play;click 3;click 1");
        Assert.Contains("nothing to click: 3", output);
        Assert.Contains("window: Game\n  label: LINES LEFT: 6\n  button: Pause\n  sprite: hint\n  label: You must connect the dots to make the shape.\n  sprite: icon_connect", output);
        Assert.DoesNotContain("sprite: hint", Player.LastScreen(new Player().Run("click Play;click 1;click HintClose")));
    }

    [Fact]
    public void DrawingAddsALineOnlyBetweenTwoDotsNotYetJoined()
    {
        // A is at (613, 740) on level 1's screen.
        var output = new Player().Run(Open(0) + "draw A B;draw B A;draw A A;swipe 613 740 360 1200;draw B C;draw C A");
        // The three misses are B to A (already joined as A-B), A to itself, and the swipe that
        // starts on A and ends elsewhere.
        Assert.Equal(3, Regex.Matches(output, "sound: MissLine").Count);
        Assert.Contains("label: LINES LEFT: 5\n  button: Pause\n  button: Undo\nview: lines [A-B] faces []", output);
        Assert.Contains("view: lines [A-B B-C C-A] faces [ABC] of 4", Player.LastScreen(output));
    }

    [Fact]
    public void SwipeOnFreeSpaceTurnsTheShape()
    {
        // The view starts at rotation (20, 30, 0), as the constructor test shows; a 200-pixel
        // rightward drag brings the second angle to 330, which is 60 degrees less.
        var output = new Player().Run(Open(0) + "swipe 100 100 300 100");
        Assert.Contains("rotation (20, 330, 0)", Player.LastScreen(output));
    }

    [Fact]
    public void PinchZoomsWithinItsLimits()
    {
        // From the starting 60, pinch 40 reaches fov 40; pinch 100 stops at the lower limit 30,
        // and pinch -300 stops at the upper limit 110.
        var output = new Player().Run(Open(0) + "pinch 40;pinch 100;pinch -300");
        Assert.Contains("fov 40\n> pinch 100", output);
        Assert.Contains("fov 30\n> pinch -300", output);
        Assert.Contains("fov 110", Player.LastScreen(output));
    }

    [Fact]
    public void DoubleTapAndUndoRemoveLinesAndUndoShowsOnlyWithLines()
    {
        // The double tap removes A-B with the LineDelete sound, leaving A-C and 5 lines left; Undo
        // then removes A-C, and with no lines left the Undo button is gone.
        var output = new Player().Run(Open(0) + "draw A B;draw A C;doubletap A B;click Undo");
        Assert.Contains("sound: LineDelete\nwindow: Game\n  label: LINES LEFT: 5\n  button: Pause\n  button: Undo\nview: lines [A-C]", output);
        Assert.Contains("label: LINES LEFT: 6\n  button: Pause\nview: lines []", Player.LastScreen(output));
    }

    [Fact]
    public void SolvingShowsWellDoneMarksTheLevelAndShowsTheAchievement()
    {
        var player = new Player();
        // The prefs file is read after the run has ended: a finished level is stored as LEVEL_0
        // with 1 and leaves no SAVED_GAME key.
        var output = player.Run(Open(0) + Solve(0) + "quit");
        Assert.Contains("sound: GameWin\nsound: Acievement", output);
        Assert.Contains("window: WellDone\n  label: WELL DONE\n  button: Next\n  button: Share\n  sprite: wreath\n  label: PASS ONE LEVEL", output);
        var prefs = File.ReadAllText(player.PrefsPath);
        Assert.Contains("LEVEL_0\t1", prefs);
        Assert.DoesNotContain("SAVED_GAME", prefs);
        // The same Player reads the same prefs file, so this start sees level 1 done, level 2 open
        // and level 3 still locked.
        var next = player.Run("click Play");
        Assert.Contains("sprite: done\n  button: level\n  label: 2\n  button: level\n  label: 3\n  sprite: lock", next);
        Assert.DoesNotContain("button: Continue", next);
    }

    [Fact]
    public void NextShowsAnAdFromTheFifthLevelAndTheBuyWindowAfterTheLastFreeLevel()
    {
        var player = new Player();
        player.Run("click Cheat");
        // After the third level, Next goes straight to the cube (6 faces) with no ad; after the
        // fourth, it shows a full-screen ad and loads the next one before reaching the 8-faced
        // solid.
        var early = player.Run(Open(2) + Solve(2) + "click Next");
        Assert.DoesNotContain("ad: show", early);
        Assert.Contains("view: lines [] faces [] of 6", Player.LastScreen(early));
        var later = player.Run(Open(3, false) + Solve(3) + "click Next");
        Assert.Contains("ad: show full screen\nad: load", later);
        Assert.Contains("view: lines [] faces [] of 8", Player.LastScreen(later));
        var last = player.Run(Open(17) + Solve(17) + "click Next");
        Assert.StartsWith("window: BuyFullVersion\n  label: FULL VERSION", Player.LastScreen(last));
    }

    [Fact]
    public void TimedLevelCountsDownWhileShownAndFailsAtZero()
    {
        var player = new Player();
        player.Run("click Cheat");
        // Level 6 is timed. The clock reads 19 after the first 10 seconds and still 19 after the
        // 10 spent paused; the next 14 seconds bring the warning sound, and 7 more pass zero.
        var output = player.Run(Open(5) + "wait 10;click Pause;wait 10;click Resume;wait 14;wait 7");
        Assert.Contains("> wait 10\nwindow: Game\n  label: LINES LEFT: 6\n  button: Pause\n  label: 19", output);
        Assert.Contains("> click Resume\nsound: ButtonClick\nwindow: Game\n  label: LINES LEFT: 6\n  button: Pause\n  label: 19", output);
        Assert.Contains("sound: TimeCloseToEnd\nwindow: Game", output);
        Assert.Contains("sound: GameFail", output);
        Assert.StartsWith("window: Fail\n  label: FAIL", Player.LastScreen(output));
    }

    [Fact]
    public void TimerSettingHidesTheClockMidLevel()
    {
        var player = new Player();
        player.Run("click Cheat");
        var output = player.Run(Open(5) + "click Pause;click Settings;click TimerOn;click Back;click Resume;wait 31");
        Assert.StartsWith("window: Game\n  label: LINES LEFT: 6\n  button: Pause\nview:", Player.LastScreen(output));
    }

    [Fact]
    public void PauseRoutesItsButtonsAndTheBackKey()
    {
        // Escape opens Pause from the game and closes it again; Restart clears the lines and
        // brings back the hint; Escape on the main menu goes to the ad code and then quits.
        var output = new Player().Run(Open(0) + "draw A B;key Escape;key Escape;click Pause;click Restart;click HintClose;click Pause;click Settings;click Back;click Menu;key Escape");
        Assert.Contains("> key Escape\nsound: ButtonClick\nwindow: Pause", output);
        Assert.Contains("> key Escape\nsound: ButtonClick\nwindow: Game", output);
        Assert.Contains("> click Restart\nsound: HintPopup\nsound: ButtonClick\nwindow: Game\n  label: LINES LEFT: 6", output);
        Assert.Contains("> click Back\nsound: MenuSwipe\nwindow: Pause", output);
        Assert.Contains("> click Menu\nsound: MenuSwipe\nwindow: Main", output);
        Assert.EndsWith("> key Escape\nad: back pressed on Main\nquit\n", output);
    }

    [Fact]
    public void ContinueRestoresTheLevelItsLinesAndTimeAfterARestart()
    {
        var player = new Player();
        player.Run("click Cheat");
        // Two lines and 5 seconds are played, the level is left through the menu and the run
        // quits; on the next start, Continue brings back 4 lines left, the clock at 28 and both
        // lines.
        player.Run(Open(5) + "draw A B;draw A C;wait 5;click Pause;click Menu;quit");
        var output = player.Run("click Continue");
        Assert.Matches(@"window: Game\n  label: LINES LEFT: 4\n  button: Pause\n  button: Undo\n  label: 28\n(.*\n)*view: lines \[A-B A-C\]", Player.LastScreen(output));
    }

    [Fact]
    public void ContinueRestoresTheLinesDrawnBeforeACrash()
    {
        var player = new Player();
        // The stub writes prefs only on Save, and the kill skips Application.Quit, so Continue can
        // restore the lines only if the game saved them while playing.
        player.Crash(Open(0) + "draw A B;draw A C;wait 0");
        var output = player.Run("click Continue");
        Assert.Contains("view: lines [A-B A-C]", Player.LastScreen(output));
    }

    [Fact]
    public void SoundSettingStopsMusicMutesEffectsAndIsKeptAcrossStarts()
    {
        var player = new Player();
        // Muting stops the music at once, and Back plays no MenuSwipe; the second start plays no
        // music and still shows SoundOff, so the setting was stored.
        var output = player.Run("click Settings;click SoundOn;click Back");
        Assert.Contains("> click SoundOn\nmusic: stop\nwindow: Settings\n  label: SETTINGS\n  button: SoundOff\n  button: TimerOn", output);
        Assert.DoesNotContain("sound: MenuSwipe\nwindow: Main", output);
        var again = player.Run("click Settings");
        Assert.DoesNotContain("music: play", again);
        Assert.Contains("button: SoundOff\n  button: TimerOn", again);
    }

    [Fact]
    public void AchievementsAndBuyWindowsOpenAndReturnAndBuyOpensTheStore()
    {
        var output = new Player().Run("click Achievements;click Back;click Unlock;click Buy;click Back");
        Assert.Contains("window: Achievements\n  label: ACHIEVEMENTS\n  button: Back\n> click Back\nsound: MenuSwipe\nwindow: Main", output);
        Assert.Contains("window: BuyFullVersion\n  label: FULL VERSION\n  label: MORE LEVELS", output);
        Assert.Contains("> click Buy\nsound: ButtonClick\nopen url: https://", output);
        Assert.StartsWith("window: Main", Player.LastScreen(output));
    }

    [Fact]
    public void UnlockCheatShowsFromTheNextStart()
    {
        var player = new Player();
        // In the cheat's own run, level 18 is still locked; the next start of the same Player
        // shows it done.
        Assert.Contains("label: 18\n  sprite: lock", player.Run("click Cheat;click Play"));
        Assert.Contains("button: level_time\n  label: 18\n  sprite: done\n", player.Run("click Play"));
    }

    [Fact]
    public void ConstructorDrawsEveryLineOfTheShape()
    {
        // Args go to the program's command line; constructor mode prints only the view, with every
        // edge and face of the first solid.
        var output = new Player().Run("", args: "constructor 0");
        Assert.Equal("view: lines [A-B B-C C-A B-D D-A C-D] faces [ABC ABD ACD BCD] of 4 rotation (20, 30, 0) fov 60\n", output);
    }
}
