/// <summary>
/// The colour scheme the HUD is drawn in.
/// </summary>
public enum ColorSchemeSetting
{
    Normal = 0,
    ColorBlind,
}
