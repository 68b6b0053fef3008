using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's cinemachine camera control: the mouse sensitivity multiplier that an
    /// interaction sets for as long as it runs.
    /// </summary>
    public class CineCameraController : MonoBehaviour
    {
        public float MouseSensitivityMultiplier = 1f;

        /// <summary>
        /// True while the multiplier is held for a running interaction.
        /// </summary>
        public bool SensitivityHeldByInteraction;

        /// <summary>
        /// Sets the multiplier; it is held for the interaction when asked, unless the call ends
        /// the interaction.
        /// </summary>
        public void SetMouseSensitivityTemporary(float multiplier, bool holdForInteraction, bool endInteraction)
        {
            MouseSensitivityMultiplier = multiplier;
            SensitivityHeldByInteraction = holdForInteraction && !endInteraction;
        }
    }
}
