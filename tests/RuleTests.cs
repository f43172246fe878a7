/*
 * Each test seeds a fresh Player's preferences file, runs a semicolon-separated command script,
 * and asserts on the returned text transcript of sounds, windows, labels and views. Assertions
 * check either a whole step's block in the transcript or only the final screen, through
 * Player.LastScreen. Done builds per-level completion entries, and GameplayTests.Solve supplies
 * the drawing commands that finish a given level.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The rules the game rests on: lines and faces, the saved record, locks and progress,
/// achievements.
/// </summary>
public class RuleTests
{
    private static Player WithPrefs(string prefs)
    {
        var player = new Player();
        // Each '=' becomes a tab and each ';' a newline, so "LEVEL_0=1;LEVEL_1=1" is written as
        // two tab-separated key/value lines before any Run.
        File.WriteAllText(player.PrefsPath, prefs.Replace('=', '\t').Replace(';', '\n'));
        return player;
    }

    private static string Done(int from, int to)
    {
        var prefs = "";
        // Done(0, 2) gives "LEVEL_0=1;LEVEL_1=1;LEVEL_2=1;", while a from greater than to gives an
        // empty string.
        for (var i = from; i <= to; i++) prefs += "LEVEL_" + i + "=1;";
        return prefs;
    }

    [Fact]
    public void OutOfLinesWithAWrongLineShowsTheDeleteHintUntilALineIsRemoved()
    {
        // A-C is the eighth draw and uses the last line. The first D-E then only redraws the
        // window at zero lines left. Removing A-C gives one line back, and the second D-E finishes
        // the level.
        var output = WithPrefs("LEVEL_0=1").Run("click Play;click 2;draw A B;draw B C;draw C D;draw D A;draw A E;draw B E;draw C E;draw A C;draw D E;doubletap A C;draw D E");
        Assert.Contains("> draw A C\nsound: SelectDot\nsound: HintPopup\nsound: DoneLine\nwindow: Game\n  label: LINES LEFT: 0\n  button: Pause\n  button: Undo\n  sprite: hint\n  label: You are out of lines, but you can remove wrong lines with double tap on it.", output);
        Assert.Contains("> draw D E\nwindow: Game\n  label: LINES LEFT: 0", output);
        Assert.Contains("> doubletap A C\nsound: LineDelete\nsound: ButtonClick\nwindow: Game\n  label: LINES LEFT: 1", output);
        Assert.StartsWith("window: WellDone", Player.LastScreen(output));
    }

    [Fact]
    public void AQuadFaceShowsOnlyWhileAllItsEdgesAreDrawn()
    {
        // The face ABCD appears once D-A closes the square and disappears again when B-C is
        // double-tapped away.
        var output = WithPrefs("LEVEL_2=1").Run("click Play;click 4;draw A B;draw B C;draw C D;draw D A;doubletap B C");
        Assert.Contains("view: lines [A-B B-C C-D] faces [] of 6", output);
        Assert.Contains("view: lines [A-B B-C C-D D-A] faces [ABCD] of 6", output);
        Assert.Contains("view: lines [A-B C-D D-A] faces [] of 6", Player.LastScreen(output));
    }

    [Fact]
    public void SavedRecordKeepsLevelTimeAndLinesAndAnUnknownDotStopsTheRestore()
    {
        // The record holds the level and time, then dot pairs split by '|'. Dot Z is unknown, so
        // the restore warns and stops, which also drops B@C. The rewritten record keeps A-B plus
        // the newly drawn C-D.
        var player = WithPrefs("SAVED_GAME=0@30|A@B|A@Z|B@C|");
        var output = player.Run("click Continue;draw C D;quit");
        Assert.Contains("> click Continue\nsound: HintPopup\nwarning: Object reference not set to an instance of an object.\nsound: ButtonClick\nwindow: Game\n  label: LINES LEFT: 5", output);
        Assert.Contains("view: lines [A-B C-D]", Player.LastScreen(output));
        Assert.Contains("SAVED_GAME\t0@30|A@B|C@D|", File.ReadAllText(player.PrefsPath));
    }

    [Fact]
    public void LevelsUnlockUpToTwoPastTheBestDoneAndProgressOnlyGoesUp()
    {
        // The selector is captured before solving level 1 and after returning to it. In both,
        // level 5 is done, 6 is open and 7 is locked, so solving a lower level leaves that
        // progress unchanged.
        var output = WithPrefs("LEVEL_4=1").Run("click Play;click 1;click HintClose;" + GameplayTests.Solve(0) + "click Next;click Pause;click Menu;click Play");
        var before = output.Substring(0, output.IndexOf("> click 1"));
        var after = Player.LastScreen(output);
        foreach (var selector in new[] { before, after })
        {
            Assert.Contains("label: 5\n  sprite: done\n  button: level_time\n  label: 6\n  button: level\n  label: 7\n  sprite: lock", selector);
        }
        Assert.Contains("label: 1\n  sprite: done\n  button: level\n  label: 2\n  button: level", after);
    }

    [Fact]
    public void AchievementsAreRaisedOnceAndShownOneAfterAnother()
    {
        // PassLevel_1 is already recorded, so finishing nine levels raises only the nine-level
        // achievement and plays its sound once.
        var nine = WithPrefs(Done(0, 7) + "ACIEVEMENT_PassLevel_1=1").Run("click Play;click 9;" + GameplayTests.Solve(8) + "wait 3");
        Assert.Contains("label: PASS NINE LEVELS", nine);
        Assert.DoesNotContain("label: PASS ONE LEVEL", nine);
        Assert.Single(Regex.Matches(nine, "sound: Acievement"));

        // Next at once ends the caption's show: the next Well Done earned nothing.
        var next = new Player().Run("click Play;click 1;" + GameplayTests.Solve(0) + "click Next;" + GameplayTests.Solve(1));
        Assert.Single(Regex.Matches(next, "sound: Acievement"));
        Assert.DoesNotContain("PASS ONE LEVEL", Player.LastScreen(next));

        // Levels 1 to 5 and 7 to 17 are done. Solving 18 and waiting lets its captions show in
        // turn, and solving 6 afterwards completes every level.
        var last = WithPrefs(Done(0, 4) + Done(6, 16)).Run("click Play;click 18;" + GameplayTests.Solve(17) + "wait 2;wait 2;wait 2;wait 2;click Next;click Back;click Play;click 6;click HintClose;" + GameplayTests.Solve(5) + "wait 2");
        var shown = Regex.Matches(last, "label: (PASS [A-Z ]+)\n");
        var order = "";
        foreach (Match m in shown)
            if (!order.EndsWith(m.Groups[1].Value + ";")) order += m.Groups[1].Value + ";";
        Assert.Equal("PASS ONE LEVEL;PASS NINE LEVELS;PASS ONE LEVEL IN TIME;PASS THE HARDEST LEVEL;PASS ALL LEVELS;", order);
    }

    [Fact]
    public void RestartDropsTheEarlierTryFromTheSavedGame()
    {
        // Restart discards A-B and A-C, so only B-C from the second try is restored.
        var output = new Player().Run("click Play;click 1;click HintClose;draw A B;draw A C;click Pause;click Restart;click HintClose;draw B C;click Pause;click Menu;click Continue");
        Assert.Contains("view: lines [B-C] faces []", Player.LastScreen(output));
    }

    [Fact]
    public void NextLevelIsSavedAndOfferedToContinue()
    {
        var output = new Player().Run("click Play;click 1;click HintClose;" + GameplayTests.Solve(0) + "click Next;draw A B;click Pause;click Menu;click Continue");
        Assert.Contains("> click Menu\nsound: MenuSwipe\nwindow: Main\n  label: SHAPES\n  button: Play\n  button: Continue", output);
        Assert.Contains("view: lines [A-B] faces [] of 5", Player.LastScreen(output));
    }
}
