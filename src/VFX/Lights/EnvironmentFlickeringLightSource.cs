/*
 * Holds the settings for a flickering environment light: lights and renderers, on and off colours,
 * a loop curve, and a minimum and maximum loop length, plus the timer state for the current loop.
 * CreateDefault starts a loop: it resets the timer, picks a random length and sets each light to
 * its starting intensity. SetActive shows or hides the whole object.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX.Lights
{
    public class EnvironmentFlickeringLightSource : MonoBehaviour
    {
        [SerializeField]
        public Light[] lightSources;

        [SerializeField]
        public Renderer[] renderSources;

        [SerializeField]
        public float lightInitIntensity;

        [ColorUsage(false, true)]
        [SerializeField]
        public Color onColor;

        [ColorUsage(false, true)]
        [SerializeField]
        public Color offColor;

        [SerializeField]
        public AnimationCurve loopCurve;

        [SerializeField]
        public float minTime;

        [SerializeField]
        public float maxTime;

        [SerializeField]
        public bool includeMaterials;

        [SerializeField]
        public bool includeLights;

        public List<RendererSourceData> _materialData;

        public LightSourceData[] _lightData;

        public float _currentTime;

        public float _totalTime;

        /// <summary>
        /// Shows or hides the light source's object.
        /// </summary>
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Starts a fresh flicker loop, of a length between minTime and maxTime, with the lights at
        /// their starting intensity.
        /// </summary>
        public void CreateDefault()
        {
            _currentTime = 0f;
            // For example, minTime 2 and maxTime 5 give a loop length between 2 and 5 seconds.
            // Equal values fix the length.
            _totalTime = UnityEngine.Random.Range(minTime, maxTime);
            // With includeLights off or no array, intensities stay as they are, and null slots are
            // skipped. Renderers are not touched here.
            if (includeLights && lightSources != null)
            {
                foreach (Light lightSource in lightSources)
                {
                    if (lightSource != null)
                    {
                        lightSource.intensity = lightInitIntensity;
                    }
                }
            }
        }
    }
}
