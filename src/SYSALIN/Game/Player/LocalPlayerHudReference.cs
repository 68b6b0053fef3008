using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's HUD parts that its EVA reads: the oxygen meter and the canvas that
    /// holds it.
    /// </summary>
    public class LocalPlayerHudReference : MonoBehaviour
    {
        /// <summary>
        /// The oxygen meter: open while the player is out on EVA.
        /// </summary>
        public class OxygenMeterView
        {
            public bool IsOpen;

            public void Initialize()
            {
                IsOpen = true;
            }

            public void Close()
            {
                IsOpen = false;
            }
        }

        /// <summary>
        /// The HUD elements reached through the reference.
        /// </summary>
        public class HudElements
        {
            public readonly OxygenMeterView OxygenMeter = new OxygenMeterView();
        }

        public readonly HudElements ReferenceHUD = new HudElements();

        public Canvas OxygenCanvasParent;
    }
}
