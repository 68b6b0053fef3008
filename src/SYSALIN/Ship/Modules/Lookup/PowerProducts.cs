namespace SYSALIN.Ship.Modules.Lookup
{
    /// <summary>
    /// The factors that power amounts are multiplied by at each power level of the central
    /// computer.
    /// </summary>
    public static class PowerProducts
    {
        public const float CENTRAL_POWER_LEVEL_3 = 3f;
    }
}
