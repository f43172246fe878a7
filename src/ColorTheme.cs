using System;
using UnityEngine;

/// <summary>
/// Colours of the game and its interface. One default theme; OnThemeChanged tells the views
/// when the current theme is replaced.
/// </summary>
public static class ColorTheme
{
    /// <summary>
    /// One colour theme
    /// </summary>
    [Serializable]
    public class Unit
    {
        public Color GamePolygon;
        public Color GameDot;
        public Color GameLine;
        public Color LevelNormal;
        public Color LevelDown;
        public Color LevelDone;
        public Color LabelColor;
        public Color UIDotsAndLines;
    }

    /// <summary>
    /// The theme in use
    /// </summary>
    public static Unit CurrentTheme { get; private set; }

    public static event Action<Unit> OnThemeChanged;

    static ColorTheme()
    {
        CurrentTheme = new Unit
        {
            GamePolygon = new Color(0.36f, 0.67f, 0.93f, 0.6f),
            GameDot = new Color(1f, 1f, 1f),
            GameLine = new Color(0.2f, 0.2f, 0.2f),
            LevelNormal = new Color(0.3f, 0.6f, 0.9f),
            LevelDown = new Color(0.2f, 0.45f, 0.7f),
            LevelDone = new Color(1f, 0.8f, 0.2f),
            LabelColor = new Color(1f, 1f, 1f),
            UIDotsAndLines = new Color(0.9f, 0.9f, 0.9f)
        };
    }
}
