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
    }
}
