/*
 * Sets the Intensity float exposed by a VisualEffect graph and turns the VisualEffect component on
 * or off.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX
{
    public class VisualGraphSmoke : MonoBehaviour
    {
        public const string INTENSITY_ID = "Intensity";

        public UnityEngine.VFX.VisualEffect _visualEffect;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIntensity(float value)
        {
            // The property name must match the one exposed on the graph for the value to take
            // effect.
            _visualEffect?.SetFloat(INTENSITY_ID, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Toggle(bool active)
        {
            if (_visualEffect != null)
                _visualEffect.enabled = active;
        }
    }
}
