/// <summary>
/// The factions a spacecraft can belong to; space hulks are derelicts that turrets leave alone.
/// </summary>
public enum FactionEnum
{
    None = 0,
    Player,
    Pirate,
    SpaceHulk,
}
