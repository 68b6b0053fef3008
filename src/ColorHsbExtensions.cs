using UnityEngine;

/// <summary>
/// Colors in hue/saturation/brightness form, and with another alpha.
/// </summary>
public static class ColorHsbExtensions
{
    public static HsbColor Value(this Color color)
    {
        Color.RGBToHSV(color, out float h, out float s, out float b);
        return new HsbColor { h = h, s = s, b = b, a = color.a };
    }

    public static Color WithA(this Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
