using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Hull;
using UnityEngine;
using UnityEngine.Serialization;

namespace VFX.Lights
{
    /// <summary>
    /// Asset holding one flicker preset per ship event.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/LightSourceSetting")]
    public class LightSourceSetting : ScriptableObject
    {
        /// <summary>
        /// Seconds a hit response lasts.
        /// </summary>
        public const float HIT_DURATION = 0.5f;

        public const string MATERIAL_EMISSION_PROPERTY = "_EmissiveColor";

        public const string MATERIAL_STEALTH_PROPERTY = "_StealthValue";

        public const string MATERIAL_HIT_PROPERTY = "_HitValue";

        /// <summary>
        /// Shader property IDs cached from the names above; a renamed shader property must be
        /// updated in both places.
        /// </summary>
        public static readonly int MATERIAL_EMISSION_ID;

        public static readonly int MATERIAL_STEALTH_ID;

        public static readonly int MATERIAL_HIT_ID;

        [SerializeField]
        public LightFlickerEffect turnOn;

        [SerializeField]
        public LightFlickerEffect turnOff;

        [SerializeField]
        public LightFlickerEffect hullDamage;

        [SerializeField]
        public LightFlickerEffect alarmOn;

        [SerializeField]
        public LightFlickerEffect alarmOff;

        [SerializeField]
        public LightFlickerEffect silentMode;

        [SerializeField]
        public LightFlickerEffect powerFailure;

        /// <summary>
        /// The former names keep existing assets loading their values after the rename; removing
        /// them resets this field in old assets.
        /// </summary>
        [FormerlySerializedAs("warpEnter")]
        [FormerlySerializedAs("impulseEnter")]
        [SerializeField]
        public LightFlickerEffect impulseState;

        [SerializeField]
        public LightFlickerEffect impulseCharge;

        /// <summary>
        /// The steady state the lights return to after an effect.
        /// </summary>
        [SerializeField]
        public LightFlickerEffect stable;

        /// <summary>
        /// Offsets added to the alarm cycle for lights and for emissive renderers.
        /// </summary>
        [SerializeField]
        public float globalLightMultiplier = 1f;

        [SerializeField]
        public float globalRenderMultiplier = 1f;

        /// <summary>
        /// Scales applied to every light colour and every emission colour written.
        /// </summary>
        [SerializeField]
        public float globalLightIntensity = 1f;

        [SerializeField]
        public float globalEmissionIntensity = 1f;

        /// <summary>
        /// Index of the renderer material that carries the emission.
        /// </summary>
        [SerializeField]
        public int emissionMaterial;

        /// <summary>
        /// Emission colours for unpowered renderers and for each light style; with neither set,
        /// renderers are not driven.
        /// </summary>
        [ColorUsage(false, true)]
        [SerializeField]
        public Color[] lightColorsOff = new Color[0];

        [ColorUsage(false, true)]
        [SerializeField]
        public Color[] lightStyleColors = new Color[0];

        /// <summary>
        /// Fills presets left empty in the asset: the steady state with Stable, the others with
        /// None (no reaction).
        /// </summary>
        public void Initialize()
        {
            stable ??= LightFlickerEffect.Stable;
            turnOn ??= LightFlickerEffect.None;
            turnOff ??= LightFlickerEffect.None;
            hullDamage ??= LightFlickerEffect.None;
            alarmOn ??= LightFlickerEffect.None;
            alarmOff ??= LightFlickerEffect.None;
            silentMode ??= LightFlickerEffect.None;
            powerFailure ??= LightFlickerEffect.None;
            impulseState ??= LightFlickerEffect.None;
            impulseCharge ??= LightFlickerEffect.None;
            lightColorsOff ??= new Color[0];
            lightStyleColors ??= new Color[0];
        }

        /// <summary>
        /// The preset for the event; None when this setting does not react to it. The alarm cycle
        /// is driven by the controller and keeps the current style.
        /// </summary>
        public LightFlickerEffect GetLightStyle(LightEvent lightEvent, LightFlickerEffect current)
        {
            LightFlickerEffect effect;
            switch (lightEvent)
            {
                case LightEvent.PowerOn: effect = turnOn; break;
                case LightEvent.PowerOff: effect = turnOff; break;
                case LightEvent.HullDamage: effect = hullDamage; break;
                case LightEvent.AlarmStarted: effect = alarmOn; break;
                case LightEvent.AlarmEnded: effect = alarmOff; break;
                case LightEvent.SilentMode: effect = silentMode; break;
                case LightEvent.PowerFailure: effect = powerFailure; break;
                case LightEvent.ImpulseEnter: effect = impulseState; break;
                case LightEvent.ImpulseExit: effect = stable; break;
                case LightEvent.ImpulseCharge: effect = impulseCharge; break;
                case LightEvent.AlarmCycleOn:
                case LightEvent.AlarmCycleOff: effect = current; break;
                // The void jump's stages: the drive charging, the transit, the drive's red
                // cooldown, and the normal lighting between jumps.
                case LightEvent.WaitingForConfirmationStateEvent:
                case LightEvent.WaitingForCrewStateEvent:
                case LightEvent.ChargingCapacitorStateEvent: effect = impulseCharge; break;
                case LightEvent.WindToTransitStateEvent:
                case LightEvent.VoidTransitStateEvent:
                case LightEvent.WaitingForPlayerToEnterVoidJumpPodStateEvent:
                case LightEvent.VoidJumpPodTransitStateEvent: effect = impulseState; break;
                case LightEvent.CooldownStateEvent:
                case LightEvent.JumpToRegionStateEvent: effect = alarmOn; break;
                case LightEvent.WaitingForContractStateEvent:
                case LightEvent.DefaultEvent: effect = stable; break;
                default: effect = LightFlickerEffect.None; break;
            }

            return effect ?? LightFlickerEffect.None;
        }
    }
}
