/*
 * Drives a thruster's look from an effect value worked out each frame. Update computes the value,
 * stretches the object along its local z axis, tints its materials, sets its light intensity and
 * weights its volume. It then blends the tint toward a boost color when a ShipEngine is found.
 * Awake records the starting z scale and light intensity and zeroes the effects, and Start seeds
 * the smoothed value that color, light and volume follow. ApplyPlayerEffects is a separate entry
 * point that passes damage and push along the exhaust direction to a trigger.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Gameplay.Damage;
using Gameplay.Ship;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.Serialization;
using static UnityEngine.Mathf;

namespace VFX
{
    public abstract partial class ThrusterEffectBase : MonoBehaviour
    {
        public const string COLOR_PROPERTY = "_Color";
        /// <summary>
        /// Computed per instance by Shader.PropertyToID, which gives the same ID for _Color in
        /// every instance.
        /// </summary>
        public readonly int COLOR_PROPERTY_ID = Shader.PropertyToID(COLOR_PROPERTY);
        /// <summary>
        /// Used by IsThrusterActive as the tolerance around zero for an effect value.
        /// </summary>
        public const float MIN_TOLERANCE = 0.001f;
 
        [Header("Setup options")]
        [SerializeField] public MeshRenderer[] meshRenderers;

        [SerializeField] public Transform overrideTargetTransform;

        [Header("Scale")]
        [SerializeField] public AnimationCurve scalingCurve = 
            new AnimationCurve(new Keyframe(-1, 1), new Keyframe(0, 0), new Keyframe(1, 1));

        /// <summary>
        /// Used for the boost tint blend and, in the player subclass, for the overall scale.
        /// </summary>
        [SerializeField] public AnimationCurve scalingCurveBoosed = 
            new AnimationCurve(new Keyframe(-1, 1), new Keyframe(0, 0), new Keyframe(1, 1));

        [Header("Volumes")]
        [SerializeField] public Volume volume;

        /// <summary>
        /// Maps the smoothed value to the volume weight.
        /// </summary>
        [SerializeField] public AnimationCurve volumeCurve = new AnimationCurve(
            new Keyframe(-1, 1, 0, 0, float.PositiveInfinity, 0), 
            new Keyframe(0, 0, -1, -1, 1.457969f, 1.397468f),
            new Keyframe(0.8827953f, 0.6491671f, 2.499213f, 2.499213f, 0.1957715f, 0.9077048f),
            new Keyframe(1, 1, 0.265846f, 0.265846f, 0, 0));

        [Header("Alpha & Light")] 
        [FormerlySerializedAs("intensityCurve")]
        [SerializeField] public AnimationCurve lightAndMaterialIntensityCurve = new AnimationCurve(
            new Keyframe(-1, 1, 0, 0, float.PositiveInfinity, 0),
            new Keyframe(0, 0, -1, -1, 1.457969f, 1.397468f),
            new Keyframe(0.8827953f, 0.6491671f, 2.499213f, 2.499213f, 0.1957715f, 0.9077048f),
            new Keyframe(1, 1, 0.265846f, 0.265846f, 0, 0));

        [SerializeField] public Light light;

        [SerializeField, ColorUsage(true, true)] public Color offColor = Color.white;
        [SerializeField, ColorUsage(true, true)] public Color onColor = Color.white;
        [SerializeField, ColorUsage(true, true)] public Color boostColor = Color.white;
        [SerializeField] public LightLayerEnum lightLayer;

        [Header("Player Effects")]
        public DamageType DamageType;

        [SerializeField] public ThrusterEffectPlayerTrigger damageColliderTrigger;

        [SerializeField] public float damageMultiplier = 1;

        [SerializeField] public float pushMultiplier = 1;
        
        [Header("Audio")]
        [SerializeField] public FMODUnity.StudioEventEmitter sfxEmitter;

        /// <summary>Set true if it should show when being used in main menu as a prop</summary>
        [SerializeField, Tooltip("Set true if it should show when being used in main menu as a prop")] public bool startsEnabled;

        /// <summary>
        /// Recorded in Awake; every later z scale is a multiple of it.
        /// </summary>
        public float _originalZ;
        public float _originalLightIntensity;
        public float _lastSpeedValue;
        public ThrusterEffectPlayerInput.ThrustFlags[] _thrustFlagsValues = (ThrusterEffectPlayerInput.ThrustFlags[])Enum.GetValues(typeof(ThrusterEffectPlayerInput.ThrustFlags));
        public List<ShipEngine> engines = new List<ShipEngine>();
        /// <summary>
        /// Filled as a side effect of the TryGetComponent calls in Update, IsActive and UseBoosted;
        /// the base SetAudioEffects reads it once Update has set _useBoostEffect.
        /// </summary>
        public ShipEngine _shipEngine;
        public bool _useBoostEffect;
        public bool _isBoosterInit;
        public float lastVal;
        public float PowerOnLerp;
        public float PowerOffLerp;
        public float _newSpeedValue;

        /// <summary>
        /// Set on Start; latches once the effect value has reached 0 and is cleared when the
        /// void-jump effect is set up again.
        /// </summary>
        public bool _loopOnce;

        /// <summary>
        /// Works out this frame's effect value into _newSpeedValue: full while the thruster is
        /// active, none otherwise.
        /// </summary>
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdateEffectValue()
        {
            _newSpeedValue = IsActive() ? 1f : 0f;
        }

        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Awake()
        {
            // Has to be read before any scaling, because Start and Update multiply it by curve
            // values.
            _originalZ = transform.localScale.z;
            // Without a light the stored intensity is 0, and the light steps below are skipped.
            _originalLightIntensity = light ? light.intensity : 0;

            for (var i = 0; i < meshRenderers.Length; i++)
            {
                var m = meshRenderers[i];
                if (m)
                    m.materials[0].SetFloat(COLOR_PROPERTY_ID, Exp(0));
            }

            // Light and volume start dark until the first SetVisualEffects call.
            if (light) light.intensity = 0;
            if (volume) volume.weight = 0;
        }
        
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
            // Color, light and volume follow this smoothed value, so they start at the curves'
            // value at 1 until a subclass moves it.
            _lastSpeedValue = 1;
            _loopOnce = true;
            
            // Props shown in the main menu get full effects at once.
            if (startsEnabled)
                SetVisualEffects(1);
        }

        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetVisualEffects(float value)
        {
            var thrValue = scalingCurve.Evaluate(value);
            // Example with the default keys: an original z of 2 gives 2 at value 1 and 0 at value
            // 0.
            var newZScale = _originalZ * thrValue;

            //scale effect based on input
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, newZScale);

            // Color, light and volume follow _lastSpeedValue rather than value, so they respond to
            // the smoothed speed while the scale follows the raw value.
            var curved = lightAndMaterialIntensityCurve.Evaluate(_lastSpeedValue);
            var c = Color.Lerp(offColor, onColor, curved);
            foreach (var m in meshRenderers)
            {
                // material gives each renderer its own instance, so the color change does not
                // reach other objects sharing the asset.
                if (m)
                    m.material.SetColor(COLOR_PROPERTY_ID, c);
            }

            //light affected by the input       
            var curvedVolume = volumeCurve.Evaluate(_lastSpeedValue);
            // Example: an original intensity of 10 with the curve at 0.5 gives 5.
            if (light) light.intensity = _originalLightIntensity * curved;
            if (volume) volume.weight = curvedVolume;
        }
        
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool UseBoosted()
        {
            // As a side effect, this fills _shipEngine when it returns true.
            return overrideTargetTransform.HasItemAny() && overrideTargetTransform.TryGetComponent<ShipEngine>(out _shipEngine);
        }

        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetVolumeStrength(float value)
        {
            var thrValue = scalingCurve.Evaluate(value);
            // Gives the same z length SetVisualEffects would set for this value, without changing
            // anything.
            return _originalZ * thrValue;
        }
        
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetAudioEffects(float value)
        {
            // Runs only when Update found a ShipEngine, since _shipEngine is read below.
            if (!_useBoostEffect) return;
            var boostStart = scalingCurveBoosed.Evaluate(1 - _shipEngine.GetEngineBoostFactor01());
            // With the default curves and value 1, a boost factor of 0 gives boostStart 1, minMax
            // 1 then 0, and the tint stays onColor. A factor of 1 gives boostStart 0, minMax 0
            // then 1, and the tint becomes boostColor.
            var minMax = Lerp(lightAndMaterialIntensityCurve.Evaluate(value), boostStart, _shipEngine.GetEngineBoostFactor01());
            minMax = 1 - minMax;
            var strengthColor = scalingCurveBoosed.Evaluate(minMax);

            // As in SetVisualEffects, null renderers are skipped here.
            foreach (var m in meshRenderers)
                if (m)
                    m.material.SetColor(COLOR_PROPERTY_ID, Color.Lerp(onColor, boostColor, strengthColor));
        }

        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Update()
        {
            // Order matters: the value is worked out first, then the boost flag and _shipEngine
            // are refreshed before SetAudioEffects reads them, and the tint there overwrites the
            // color SetVisualEffects just set.
            UpdateEffectValue();

            _useBoostEffect = overrideTargetTransform.HasItemAny() && overrideTargetTransform.TryGetComponent<ShipEngine>(out _shipEngine);
            SetVisualEffects(_newSpeedValue);
            SetAudioEffects(_newSpeedValue);
        }

        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool IsActive()
        {
            // Without an override transform, or without a ShipEngine on it, the thruster counts as
            // active, so UpdateEffectValue gives 1.
            if (overrideTargetTransform != null)
            {
                overrideTargetTransform.TryGetComponent<ShipEngine>(out _shipEngine);
                if (_shipEngine != null)
                    return _shipEngine.IsThrusterActive;
            }

            return true;
        }

        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsThrusterActive(float newSpeedValue)
        {
            return newSpeedValue.IsNotAlmostEqual(0, MIN_TOLERANCE);
        }
        
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ApplyPlayerEffects(float newSpeedValue)
        {
            // Effects apply only when the value is away from zero and IsActive also agrees.
            if (IsThrusterActive(newSpeedValue) && IsActive())
            {
                Vector3 exhaustVelocity;
                if (overrideTargetTransform.HasItemAny())
                {
                    // The exhaust points backward from the override target's forward axis when one
                    // exists, otherwise from this object's.
                    exhaustVelocity = -overrideTargetTransform.forward;
                }
                else
                {
                    exhaustVelocity = -transform.forward;
                }
                damageColliderTrigger.ApplyEffects(DamageType, damageMultiplier, pushMultiplier, exhaustVelocity);
            }
        }
    }
}
