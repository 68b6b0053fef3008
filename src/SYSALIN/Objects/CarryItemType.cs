namespace SYSALIN
{
    /// <summary>
    /// What kind of item a carryable is: blueprints or one of the faction key cards.
    /// </summary>
    public enum CarryItemType
    {
        None,
        Blueprints,
        KeyCard_Bronze,
        KeyCard_Empire,
        KeyCard_Harvester,
        KeyCard_MegaCorp,
        KeyCard_Orion,
        KeyCard_Pilgrim,
        KeyCard_Platinum,
        KeyCard_Red,
        KeyCard_Rose
    }
}
