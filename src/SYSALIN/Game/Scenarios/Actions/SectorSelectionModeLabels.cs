namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// How a sector selection reads in editor labels.
    /// </summary>
    public static class SectorSelectionModeLabels
    {
        /// <summary>
        /// The sector the mode names: the dynamic sector's for Specific, else the mode itself.
        /// </summary>
        public static string GetDynamicSector(this SectorSelectionMode mode, DynamicSector dynamicSector)
        {
            if (mode == SectorSelectionMode.Specific && dynamicSector != null)
            {
                return dynamicSector.sector != null ? dynamicSector.sector.ToString() : dynamicSector.ToString();
            }
            return mode.ToString();
        }
    }
}
