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
        Cooldown,
        /// <summary>
        /// Empty and waiting to charge, a charge or discharge held while power is off, and charged
        /// and ready to boost.
        /// </summary>
        Uncharged,
        ChargingPaused,
        DischargingPaused,
        Ready
    }
}
