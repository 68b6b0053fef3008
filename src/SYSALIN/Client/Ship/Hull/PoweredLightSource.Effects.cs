using UnityEngine;
using VFX.Lights;

namespace SYSALIN.Client.Ship.Hull
{
    public partial class PoweredLightSource
    {
        /// <summary>
        /// Matches the light with the power switch that powers it (SwitchClicker.id).
        /// </summary>
        [SerializeField] public int powerID;

        /// <summary>
        /// True when the current style was started by a light event rather than set directly.
        /// </summary>
        public bool styleFromEvent;

        /// <summary>
        /// Starts the flicker preset: the transition restarts at the preset's offset, and the
        /// preset's colour overrides are written at once.
        /// </summary>
        public void ApplyFlickerStyle(LightFlickerEffect effect, bool fromEvent)
        {
            if (effect == null)
            {
                return;
            }

            SetStyle(effect);
            transitionTimer = effect.timerOffset;
            styleFromEvent = fromEvent;

            if (effect.shouldOverrideLightColor && useLights && lights != null)
            {
                foreach (var source in lights)
                {
                    if (source != null)
                    {
                        source.color = effect.overrideLightColor;
                    }
                }
            }

            if (effect.shouldOverrideMaterialEmission && useMaterials)
            {
                foreach (var data in materialData)
                {
                    if (data.RenderSource == null)
                    {
                        continue;
                    }

                    data.RenderSource.GetPropertyBlock(data.MaterialPropertyBlock, Setting.emissionMaterial);
                    data.MaterialPropertyBlock.SetColor(LightSourceSetting.MATERIAL_EMISSION_PROPERTY, effect.overrideMaterialEmissionColor);
                    data.RenderSource.SetPropertyBlock(data.MaterialPropertyBlock, Setting.emissionMaterial);
                }
            }
        }

        /// <summary>
        /// A room announced its light controller: register with it if none was found before.
        /// </summary>
        public void OnControllerInitialized()
        {
            if (lightSourceController == null)
            {
                GetAndRegisterController();
            }
        }
    }
}
