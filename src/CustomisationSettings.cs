/// <summary>
/// How the player has the HUD drawn: its colour scheme.
/// </summary>
public class CustomisationSettings
{
    public ColorSchemeSetting ColorScheme = ColorSchemeSetting.Normal;
}
