using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    /// <summary>
    /// The colors diodes show for a reading: green when low, yellow midway, red when high.
    /// </summary>
    public static class DiodeView
    {
        public static readonly Color DIODE_GREEN = Color.green;
        public static readonly Color DIODE_YELLOW = Color.yellow;
        public static readonly Color DIODE_RED = Color.red;
    }
}
