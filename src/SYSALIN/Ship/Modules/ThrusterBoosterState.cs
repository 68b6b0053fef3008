namespace SYSALIN.Ship.Modules
{
    public enum ThrusterBoosterState : byte
    {
        /// <summary>
        /// Byte-backed; states are listed in cycle order from Off to Cooldown.
        /// </summary>
        Off,
        Charging,
        Charged,
        Discharging,
        Cooldown
    }
}
