using UnityEngine;

/// <summary>
/// Some usefull unit functions
/// </summary>
public static class Utils
{
    public static Color ChangeAlhpa(Color c, float alpha)
    {
        // Keeps the colour's RGB and replaces only alpha. The input is a struct and stays
        // unchanged.
        return new Color(c.r, c.g, c.b, alpha);
    }
}
