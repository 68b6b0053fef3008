namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// The bus key on which NPC reinforcement calls are told to the player's sector.
    /// </summary>
    public static class NPCReinforcementCContext
    {
        public const string NotifyPlayerSector = "NPCReinforcementCContext.NotifyPlayerSector";
    }
}
