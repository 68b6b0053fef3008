namespace SYSALIN.Space
{
    /// <summary>
    /// What kind of object an orbit object is, for the code that treats kinds differently
    /// (satellites cannot be scanned, NPCs drop loot, and so on).
    /// </summary>
    public enum OrbitObjectType
    {
        None,
        Station,
        CargoPod,
        NPC,
        Satellite
    }
}
