using UnityEngine;

namespace SYSALIN.Client.UI.MarkerIcons
{
    /// <summary>
    /// Converts world points into the pixel space of what a camera renders (its render texture or
    /// the screen).
    /// </summary>
    public static class RenderTextureSpaceUtility
    {
        /// <summary>
        /// The camera's pixel position of the point, z being the depth in front of the camera; with
        /// flipY the y axis runs downwards, as in UI layouts.
        /// </summary>
        public static Vector3 WorldToScreenPoint(Camera camera, Vector3 worldPosition, bool flipY)
        {
            Vector3 point = camera.WorldToScreenPoint(worldPosition);
            if (flipY)
            {
                point.y = camera.pixelHeight - point.y;
            }

            return point;
        }
    }
}
