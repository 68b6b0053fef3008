namespace SYSALIN.Space
{
    /// <summary>
    /// What an object in space is: a ship flown by players, a ship flown by an NPC, or anything else.
    /// </summary>
    public enum ESpaceObjectType
    {
        Other,
        PlayerShip,
        NPCShip
    }
}
