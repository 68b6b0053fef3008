namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The suit's safe temperature band on the 0 to 100 temperature level scale: below
    /// SafeColdThreshold the character freezes, above 100 minus SafeHotThreshold it burns. Both are
    /// 0 (no band) until set.
    /// </summary>
    public class ModuleHealthDB
    {
        private static ModuleHealthDB instance;

        public static ModuleHealthDB INSTANCE => instance ?? (instance = new ModuleHealthDB());

        public float safeColdThreshold;
        public float safeHotThreshold;

        public float SafeColdThreshold() => safeColdThreshold;

        public float SafeHotThreshold() => safeHotThreshold;
    }
}
