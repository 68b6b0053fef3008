using System;

namespace SYSALIN.Space
{
    /// <summary>
    /// The crew ship's fixed configuration: its thrusters and its scanner ranges.
    /// </summary>
    [Serializable]
    public class PlayerShipConfig
    {
        public bool ReverseThrusters;

        /// <summary>
        /// How far the ship notices objects without scanning, and how far a scan sweep reaches.
        /// </summary>
        public float passiveScanRange = 500f;
        public float scanSweepRange = 1500f;
    }
}
