namespace SYSALIN.Ship.Repair
{
    /// <summary>
    /// Tracks the repairs of the session: the repair cards repaired so far, and whether repairs
    /// remain to be finished.
    /// </summary>
    public static class RepairTrackingManager
    {
        public static int RepairCardsRepaired { get; private set; }

        public static bool RepairsToFinish { get; private set; }

        public static void ResetRepairCardsRepaired(int repaired)
        {
            RepairCardsRepaired = repaired;
        }

        public static void ResetRepairsToFinish(bool repairsToFinish)
        {
            RepairsToFinish = repairsToFinish;
        }
    }
}
