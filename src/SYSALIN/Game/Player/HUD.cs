using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's heads-up display: crosshair, warning panel, gravity and atmosphere
    /// status, charged-throw gauge, minimap and carousel, reached through HUD.I.
    /// </summary>
    public partial class HUD : MonoBehaviour
    {
        public static HUD I;

        public HudCrosshair crosshair = new HudCrosshair();
        public HudWarningPanel warningPanel = new HudWarningPanel();
        public HudStatusIndicator hudGravityStatus = new HudStatusIndicator();
        public HudStatusIndicator hudAtmosphereStatus = new HudStatusIndicator();
        public GameObject chargedThrowGauge;

        public bool MinimapShown;
        public bool CarouselOpen;

        /// <summary>
        /// True when the HUD sits in a scene hierarchy of its own rather than under the UI parent.
        /// </summary>
        public bool HasInstanceInHierarchy;

        public void Awake()
        {
            I = this;
        }

        public void ShowMinimap()
        {
            MinimapShown = true;
        }

        public void OpenCarousel(bool open)
        {
            CarouselOpen = open;
        }
    }
}
