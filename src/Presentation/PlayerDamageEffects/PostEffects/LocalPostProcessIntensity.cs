using UnityEngine;
using UnityEngine.Rendering;

namespace Presentation.PlayerDamageEffects.PostEffects
{
    /// <summary>
    /// A local post-process volume that a screen-effect sequence drives: the intensity it is given
    /// (0 to 1) becomes the volume's weight.
    /// </summary>
    public class LocalPostProcessIntensity : MonoBehaviour
    {
        [SerializeField] public Volume volume;

        /// <summary>
        /// Last intensity given, clamped to 0..1.
        /// </summary>
        public float CurrentIntensity { get; private set; }

        public void SetPostProcessIntensity(float intensity)
        {
            CurrentIntensity = Mathf.Clamp01(intensity);
            if (volume != null)
            {
                volume.weight = CurrentIntensity;
            }
        }
    }
}
