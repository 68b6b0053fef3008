/// <summary>
/// The settings looked up by id rather than through their group.
/// </summary>
public enum SettingsId
{
    Gameplay_ToggleHints
}
