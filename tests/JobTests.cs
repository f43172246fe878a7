using Xunit;

/// <summary>
/// One test a job, through the example's scene and commands.
/// </summary>
public class JobTests
{
    private const string Level1 = "click Play;click 1;click HintClose;draw A B;draw A C;draw A D;draw B C;draw B D;draw C D;";

    [Fact]
    public void StartShowsTheMainMenuWithItsLabelsMusicAndNoContinue()
    {
        var output = new Player().Run("");
        Assert.StartsWith("music: play Music", output);
        Assert.Contains("window: Main\n  label: SHAPES\n  button: Play\n  button: Unlock\n  label: BUY FULL VERSION", output);
        Assert.DoesNotContain("button: Continue", output);
    }
}
