using UnityEngine;

namespace UI.Ping
{
    public partial class PingVE
    {
        /// <summary>
        /// The leg from the marker down to the pinged point.
        /// </summary>
        public LineLegView path;

        /// <summary>
        /// Places the marker at the screen point of its anchor as seen by the camera (the main
        /// camera when null); a point behind the camera or no camera leaves it where it is.
        /// </summary>
        public void SetPosition(Camera camera)
        {
            camera = camera != null ? camera : Camera.main;
            if (camera == null)
                return;

            Vector3 screen = camera.WorldToScreenPoint(WorldPos);
            if (screen.z < 0f)
                return;

            TranslatedPosition = new Vector2(screen.x, Screen.height - screen.y);
            style.left = TranslatedPosition.x;
            style.top = TranslatedPosition.y;
        }
    }
}
