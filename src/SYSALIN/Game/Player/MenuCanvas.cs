using UnityEngine;

namespace Menu
{
    /// <summary>
    /// The menu canvas: puts the HUD back in place and knows the platform of the chad pilot.
    /// </summary>
    public class MenuCanvas : MonoBehaviour
    {
        public static MenuCanvas I;

        public Transform HudParent;

        /// <summary>
        /// The platform the chad pilot flies.
        /// </summary>
        public Gameplay.SpacePlatforms.SpacePlatform ChadPlatform;

        public void Awake()
        {
            I = this;
        }

        /// <summary>
        /// Puts the HUD under this canvas's HUD parent.
        /// </summary>
        public void FindAndSetupHud()
        {
            var hud = SYSALIN.Game.Player.HUD.I;
            if (hud != null)
            {
                hud.transform.SetParent(HudParent != null ? HudParent : transform, false);
            }
        }

        public Gameplay.SpacePlatforms.SpacePlatform GetChadPlatform()
        {
            return ChadPlatform;
        }
    }
}
