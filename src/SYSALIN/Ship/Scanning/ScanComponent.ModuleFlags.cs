namespace SYSALIN.Ship.Scanning
{
    public partial class ScanComponent
    {
        /// <summary>
        /// Whether the scanning module asks for what the flag names: RadarPosition is the
        /// position among the module's desired scan flags.
        /// </summary>
        public bool GetModuleFlag(PlayerDesiredFlags flag)
        {
            return flag == PlayerDesiredFlags.RadarPosition && ModuleDesiredFlags.HasValue && ModuleDesiredFlags.Value.HasFlag(ScanFlags.Position);
        }
    }
}
