using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public partial class ProgressionBasedDiode
    {
        /// <summary>
        /// Sets the blink speed and brightness between their minimum and maximum from the progress
        /// (0 to 1).
        /// </summary>
        public void UpdateValue(float progress)
        {
            float t = Mathf.Clamp01(progress);
            baseBlinkSpeed = Mathf.Lerp(minBlinkSpeed, maxBlinkSpeed, t);
            baseBrightness = Mathf.Lerp(minBrightness, maxBrightness, t);
        }
    }
}
