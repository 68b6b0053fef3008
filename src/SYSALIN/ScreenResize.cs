using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Scales the immediate-mode GUI drawn for a reference resolution to the actual screen.
    /// </summary>
    public static class ScreenResize
    {
        public static float _RatioX = 1f;
        public static float _RatioY = 1f;

        /// <summary>
        /// Sets the ratios of the screen to the reference size and the GUI matrix that applies them.
        /// </summary>
        public static void InitScaleMatrix(int referenceWidth, int referenceHeight)
        {
            _RatioX = referenceWidth > 0 ? Screen.width / (float)referenceWidth : 1f;
            _RatioY = referenceHeight > 0 ? Screen.height / (float)referenceHeight : 1f;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(_RatioX, _RatioY, 1f));
        }
    }
}
