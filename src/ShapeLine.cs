using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shape line class
/// </summary>
public class ShapeLine : MonoBehaviour
{
    /// <summary>
    /// A reference to the line
    /// </summary>
    public Shape.Line Line;

    // Unity base functions --------------------------------------------------------

    private static readonly List<ShapeLine> Lines = new List<ShapeLine>();

    void Start()
    {
        // Registered in Start, so a line cannot be found until its Start has run.
        Lines.Add(this);
    }

    private void OnDestroy()
    {
        Lines.Remove(this);
    }

    public static ShapeLine GetForLine(Shape.Line line)
    {
        for (var a = 0; a < Lines.Count; a++)
        {
            // Matched by reference to the Line object, not by its ends.
            if (Lines[a].Line == line)
                return Lines[a];
        }
        return null;
    }
}
