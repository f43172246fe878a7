using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: builds the scene, runs the frames and turns typed commands into
/// touches, then prints what the screen would show.
/// </summary>
public static class Program
{
    private const float Step = 1f / 30;
    private const int SettleFrames = 15;

    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;
        if (args.Length == 2 && args[0] == "constructor")
        {
            Scene.BuildConstructor(int.Parse(args[1]));
            Engine.Load();
            Frames(SettleFrames);
            PrintView();
            return 0;
        }
        Run(Console.In, 20);
        return 0;
    }

    /// <summary>Starts the game with the given number of levels and plays the commands read.</summary>
    public static void Run(System.IO.TextReader input, int levelCount)
    {
        Scene.BuildGame(levelCount);
        Engine.Load();
        Frames(SettleFrames);
        PrintScreen();
        string line;
        while (!Application.HasQuit && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Command(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            if (Application.HasQuit) break;
            Frames(SettleFrames);
            PrintScreen();
        }
        // Closing the player at the end of the input quits it, as Unity does.
        Application.Quit();
    }

    private static void Command(string[] c)
    {
        switch (c[0])
        {
            case "click":
                Click(c[1]);
                break;
            case "draw":
                var from = Dot(c[1]);
                var to = Dot(c[2]);
                if (from == null || to == null) return;
                Input.Press(ScreenPoint(from.Position));
                Frames(1);
                for (var i = 1; i <= 4; i++)
                {
                    Input.MoveTo(Vector3.Lerp(ScreenPoint(from.Position), ScreenPoint(to.Position), i / 4f));
                    Frames(1);
                }
                Input.Release();
                Frames(1);
                break;
            case "swipe":
                var p = c.Skip(1).Select(float.Parse).ToArray();
                Input.Press(new Vector3(p[0], p[1], 0));
                Frames(1);
                for (var i = 1; i <= 5; i++)
                {
                    Input.MoveTo(new Vector3(p[0] + (p[2] - p[0]) * i / 5, p[1] + (p[3] - p[1]) * i / 5, 0));
                    Frames(1);
                }
                Input.Release();
                Frames(1);
                break;
            case "pinch":
                // Two fingers about the middle of the screen, 400 pixels apart, move apart by D.
                var d = float.Parse(c[1]);
                for (var i = 1; i <= 5; i++)
                {
                    var half = (400 + d * i / 5) / 2;
                    var delta = new Vector2(d / 10, 0);
                    Input.SetTouches(
                        new Touch { position = new Vector2(360 - half, 640), deltaPosition = new Vector2(-delta.x, 0) },
                        new Touch { position = new Vector2(360 + half, 640), deltaPosition = delta });
                    Frames(1);
                }
                Input.SetTouches();
                break;
            case "doubletap":
                var a = Dot(c[1]);
                var b = Dot(c[2]);
                if (a == null || b == null) return;
                for (var i = 0; i < 2; i++)
                {
                    Input.Press(ScreenPoint((a.Position + b.Position) / 2));
                    Input.Release();
                    Frames(2);
                }
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), c[1]));
                Frames(1);
                break;
            case "wait":
                Frames((int)Math.Round(float.Parse(c[1]) / Step));
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + c[0]);
                break;
        }
    }

    private static void Frames(int count)
    {
        for (var i = 0; i < count && !Application.HasQuit; i++) Engine.Frame(Step);
    }

    private static Vector3 ScreenPoint(Vector3 world)
    {
        var s = Scene.Camera.WorldToScreenPoint(world);
        return new Vector3(s.x, s.y, 0);
    }

    private static ShapeDot Dot(string name)
    {
        var dot = Shape.Instance ? Shape.Instance.Dots.Find(d => d.name == name) : null;
        if (dot == null) Console.WriteLine("no dot " + name);
        return dot;
    }

    /// <summary>A click on a shown button by name, or on a level by its number; only a live collider takes it.</summary>
    private static void Click(string name)
    {
        foreach (var go in Shown(Scene.UIRoot))
        {
            var level = go.GetComponent<Level>();
            var label = level ? go.GetComponentInChildren<UILabel>() : null;
            if (go.name != name && (label == null || label.text != name) || !go.GetComponent<UIButton>()) continue;
            var collider = go.GetComponent<BoxCollider>();
            if (collider && collider.enabled)
            {
                go.SendMessage("OnClick");
                return;
            }
        }
        Console.WriteLine("nothing to click: " + name);
    }

    /// <summary>Every shown object under root, in hierarchy order: active, not faded out, not scaled to nothing.</summary>
    private static IEnumerable<GameObject> Shown(GameObject root)
    {
        if (!root.activeSelf || root.transform.lossyScale.x == 0) yield break;
        var widget = root.GetComponent<UIWidget>();
        if (widget && widget.color.a <= 0) yield break;
        yield return root;
        for (var i = 0; i < root.transform.childCount; i++)
            foreach (var go in Shown(root.transform.GetChild(i).gameObject))
                yield return go;
    }

    private static void PrintScreen()
    {
        Console.WriteLine("window: " + MainUI.Instance.Current);
        foreach (var go in Shown(Scene.UIRoot))
        {
            var button = go.GetComponent<UIButton>();
            var sprite = go.GetComponent<UISprite>();
            var label = go.GetComponent<UILabel>();
            if (button) Console.WriteLine("  button: " + button.normalSprite);
            else if (sprite) Console.WriteLine("  sprite: " + sprite.spriteName);
            if (label) Console.WriteLine("  label: " + label.text.Replace("\n", " "));
        }
        if (Shape.Instance) PrintView();
    }

    private static void PrintView()
    {
        var shape = Shape.Instance;
        var lines = shape.Lines.Select(l => l.Start.name + "-" + l.Finish.name);
        var faces = shape.Polygons.Where(p => p.MeshObjects.Count > 0 && p.MeshObjects[0].activeSelf)
            .Select(p => string.Concat(p.Dot.Select(d => d.name)));
        Console.WriteLine("view: lines [{0}] faces [{1}] of {2} rotation {3} fov {4:0}",
            string.Join(" ", lines), string.Join(" ", faces), shape.Polygons.Count, shape.transform.eulerAngles, Scene.Camera.fieldOfView);
    }
}
