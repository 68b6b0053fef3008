namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Which kind of sector a selection mode reads: the trigger's own (local) or a fixed one (static).
    /// </summary>
    public static class SectorSelectionModeChecks
    {
        public static bool IsLocal(this SectorSelectionMode mode)
        {
            return mode == SectorSelectionMode.TriggerSector;
        }

        public static bool IsStatic(this SectorSelectionMode mode)
        {
            return mode == SectorSelectionMode.Static
                || mode == SectorSelectionMode.Specific
                || mode == SectorSelectionMode.SpecificSector;
        }
    }
}
