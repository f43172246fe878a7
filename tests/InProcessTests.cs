using System;
using System.IO;
using Xunit;

/// <summary>
/// Tests that run the game's code in this process: a scene of another size, and the shape's
/// rules on a level prefab. One class, so they never run side by side.
/// </summary>
public class InProcessTests
{
    [Fact]
    public void TwelveLevelsShowOnlyLevelsTenToTwelveOnThePageTwo()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", new Player().PrefsPath);
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Run(new StringReader("click Play\n"), 12);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("label: 9\n  sprite: lock\n  button: level\n  label: 10\n  sprite: lock\n  button: level\n  label: 11\n  sprite: lock\n  button: level\n  label: 12\n  sprite: lock\n  sprite: dot\n", output.ToString());
    }

    [Fact]
    public void ShapeLinesAreValidOnlyOnceAndAlongTheShapeAndFacesCountTheirEdges()
    {
        // Level 2 is a square pyramid: base A B C D, apex E.
        var shape = Levels.Build(2)[1].GetComponent<Shape>();
        Func<string, ShapeDot> dot = name => shape.Dots.Find(d => d.name == name);
        shape.Lines.Add(new Shape.Line { Start = dot("A"), Finish = dot("B") });
        Assert.True(shape.HasLine(dot("B"), dot("A")));
        Assert.False(shape.ValidLine(dot("B"), dot("A")));
        Assert.False(shape.ValidLine(dot("A"), dot("C")));
        Assert.True(shape.ValidLine(dot("E"), dot("A")));

        var quad = shape.Polygons[0];
        Assert.True(new Shape.Polygon { Dot = new[] { dot("A"), dot("B"), dot("C") } }.Is(quad));
        Assert.False(shape.Polygons[1].Is(quad));

        foreach (var edge in new[] { "AB", "BC", "CD" })
            quad.NewLine(new Shape.Line { Start = dot(edge.Substring(0, 1)), Finish = dot(edge.Substring(1)) });
        Assert.False(quad.Valid);
        var last = new Shape.Line { Start = dot("A"), Finish = dot("D") };
        quad.NewLine(last);
        Assert.True(quad.Valid);
        quad.RemoveLine(last);
        Assert.False(quad.Valid);
    }
}
