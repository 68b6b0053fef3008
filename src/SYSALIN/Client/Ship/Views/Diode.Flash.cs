using System.Collections;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode
    {
        /// <summary>
        /// Flashes between two looks (colour and animation), `flashes` switches at `speed` switches a
        /// second, starting on the first look; then settles on the second look, or on the first
        /// when endOnTarget is off. forceUpdate is handed to each animation change.
        /// </summary>
        public IEnumerator flashSingle(DiodeSetting.ColorState fromColor, DiodeSetting.ColorState toColor,
            DiodeSetting.AnimState fromAnimation, DiodeSetting.AnimState toAnimation, int flashes, float speed,
            bool forceUpdate, bool unscaledTime, bool endOnTarget)
        {
            float interval = 1f / Mathf.Max(0.01f, speed);
            for (int i = 0; i < flashes; i++)
            {
                bool onTarget = i % 2 == 1;
                SetPoweredColor(onTarget ? toColor : fromColor);
                SetDiodeAnimState(onTarget ? toAnimation : fromAnimation, forceUpdate);
                yield return unscaledTime ? new WaitForSecondsRealtime(interval) : new WaitForSeconds(interval);
            }

            SetPoweredColor(endOnTarget ? toColor : fromColor);
            SetDiodeAnimState(endOnTarget ? toAnimation : fromAnimation, forceUpdate);
        }
    }
}
