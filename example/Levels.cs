using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the level prefabs in code, as the scene would hold them: inactive shapes made of a few
/// solids, dots named A, B, C... on the "Dots" layer, faces as polygons with their mesh data.
/// </summary>
public static class Levels
{
    /// <summary>Level indices with a time limit, and its seconds.</summary>
    public static readonly int[] Timed = { 5, 12, 17 };
    public const float TimeLimit = 30f;

    private static readonly Vector3[][] Vertices =
    {
        new[] { new Vector3(1, 1, 1), new Vector3(1, -1, -1), new Vector3(-1, 1, -1), new Vector3(-1, -1, 1) },
        new[] { new Vector3(-1, -0.7f, -1), new Vector3(1, -0.7f, -1), new Vector3(1, -0.7f, 1), new Vector3(-1, -0.7f, 1), new Vector3(0, 1.2f, 0) },
        new[] { new Vector3(0, 1, -1), new Vector3(-1, -0.7f, -1), new Vector3(1, -0.7f, -1), new Vector3(0, 1, 1), new Vector3(-1, -0.7f, 1), new Vector3(1, -0.7f, 1) },
        new[] { new Vector3(-1, -1, -1), new Vector3(1, -1, -1), new Vector3(1, 1, -1), new Vector3(-1, 1, -1), new Vector3(-1, -1, 1), new Vector3(1, -1, 1), new Vector3(1, 1, 1), new Vector3(-1, 1, 1) },
        new[] { new Vector3(1.3f, 0, 0), new Vector3(-1.3f, 0, 0), new Vector3(0, 1.3f, 0), new Vector3(0, -1.3f, 0), new Vector3(0, 0, 1.3f), new Vector3(0, 0, -1.3f) },
    };

    /// <summary>Faces as dot indices in order round their outline.</summary>
    private static readonly int[][][] Faces =
    {
        new[] { new[] { 0, 1, 2 }, new[] { 0, 1, 3 }, new[] { 0, 2, 3 }, new[] { 1, 2, 3 } },
        new[] { new[] { 0, 1, 2, 3 }, new[] { 0, 1, 4 }, new[] { 1, 2, 4 }, new[] { 2, 3, 4 }, new[] { 3, 0, 4 } },
        new[] { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 0, 1, 4, 3 }, new[] { 1, 2, 5, 4 }, new[] { 2, 0, 3, 5 } },
        new[] { new[] { 0, 1, 2, 3 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 }, new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 } },
        new[] { new[] { 0, 2, 4 }, new[] { 0, 4, 3 }, new[] { 0, 3, 5 }, new[] { 0, 5, 2 }, new[] { 1, 2, 4 }, new[] { 1, 4, 3 }, new[] { 1, 3, 5 }, new[] { 1, 5, 2 } },
    };

    public static GameObject[] Build(int count)
    {
        var prefabs = new GameObject[count];
        for (var i = 0; i < count; i++)
        {
            var time = System.Array.IndexOf(Timed, i) >= 0 ? TimeLimit : 0;
            prefabs[i] = Build(i, i % Vertices.Length, new Vector3(20 + 5 * (i % 3), 30 + 7 * i, 0), time);
        }
        return prefabs;
    }

    private static GameObject Build(int index, int solid, Vector3 rotation, float time)
    {
        var go = new GameObject("Level " + (index + 1));
        go.SetActive(false);
        var shape = go.AddComponent<Shape>();
        shape.Dots = new List<ShapeDot>();
        for (var a = 0; a < Vertices[solid].Length; a++)
        {
            var dot = new GameObject(((char)('A' + a)).ToString());
            dot.layer = LayerMask.NameToLayer("Dots");
            dot.transform.parent = go.transform;
            dot.transform.localPosition = Vertices[solid][a];
            dot.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            var shapeDot = dot.AddComponent<ShapeDot>();
            // Colliders are off (radius 0) until Shape.Start enables them.
            shapeDot.Collider = dot.AddComponent<SphereCollider>();
            shapeDot.Collider.radius = 0;
            shape.Dots.Add(shapeDot);
        }
        shape.PrototypeLines = new List<Shape.Line>();
        shape.Polygons = new List<Shape.Polygon>();
        foreach (var face in Faces[solid])
        {
            var polygon = new Shape.Polygon { Dot = new ShapeDot[face.Length], Lines = new List<Shape.Line>() };
            for (var a = 0; a < face.Length; a++)
            {
                polygon.Dot[a] = shape.Dots[face[a]];
                var line = new Shape.Line { Start = shape.Dots[face[a]], Finish = shape.Dots[face[(a + 1) % face.Length]] };
                polygon.Lines.Add(line);
                if (!shape.PrototypeLines.Exists(l => l.Contains(line.Start) && l.Contains(line.Finish)))
                    shape.PrototypeLines.Add(line);
            }
            polygon.GenerateData();
            shape.Polygons.Add(polygon);
        }
        shape.Lines = new List<Shape.Line>();
        shape.PresentationRotation = rotation;
        shape.PresentationCameraZoom = 60;
        shape.Time = time;
        return go;
    }

    /// <summary>The level database entry for a prefab, as the inspector would fill it.</summary>
    public static LevelsManager.LevelUnit Unit(GameObject prefab)
    {
        var unit = new LevelsManager.LevelUnit();
        typeof(LevelsManager.LevelUnit).GetField("_object", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(unit, prefab);
        return unit;
    }
}
