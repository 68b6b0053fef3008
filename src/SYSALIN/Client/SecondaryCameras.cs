using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// The views beside the main camera (weapon viewpoints, previews); one of them is the primary
    /// secondary view at a time.
    /// </summary>
    public static class SecondaryCameras
    {
        public static readonly List<Camera> Cameras = new List<Camera>();

        public static Camera Primary { get; private set; }

        public static event Action<Camera> OnPrimaryChanged;

        /// <summary>
        /// Makes the camera the primary secondary view, listing it if it is new.
        /// </summary>
        public static void CycleTo(Camera camera)
        {
            if (camera == null)
            {
                return;
            }

            if (!Cameras.Contains(camera))
            {
                Cameras.Add(camera);
            }

            if (Primary == camera)
            {
                return;
            }

            Primary = camera;
            OnPrimaryChanged?.Invoke(camera);
        }
    }
}
