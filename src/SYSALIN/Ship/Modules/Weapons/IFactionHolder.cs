namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// Something that belongs to a faction.
    /// </summary>
    public interface IFactionHolder
    {
        int Faction { get; }
    }
}
