namespace SYSALIN.Space
{
    /// <summary>
    /// What kind of target an object makes for an NPC; a higher value ranks as the more
    /// important target.
    /// </summary>
    public enum AttackTargetType
    {
        None,
        Structure,
        NpcShip,
        PlayerShip
    }
}
