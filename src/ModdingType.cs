/// <summary>
/// Modding modes: none, local mods or session mods.
/// </summary>
public enum ModdingType
{
    none,
    mod_local,
    mod_session
}
