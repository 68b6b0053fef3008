using UnityEngine;

namespace SYSALIN.Client.UI.MarkerIcons
{
    /// <summary>
    /// Objects the markers look up every frame, found once and kept until they are destroyed.
    /// </summary>
    public static class Cache
    {
        private static Camera _mainCamera;

        public static Camera MainCamera
        {
            get
            {
                if (!_mainCamera)
                {
                    _mainCamera = Camera.main;
                }

                return _mainCamera;
            }
        }
    }
}
