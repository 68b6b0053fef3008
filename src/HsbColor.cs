/// <summary>
/// A color read as hue, saturation and brightness (each 0-1) with its alpha.
/// </summary>
public struct HsbColor
{
    public float h;
    public float s;
    public float b;
    public float a;
}
