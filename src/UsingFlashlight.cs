/*
 * Character ability that runs a flashlight alongside other abilities. Awake reads the light's HDRP
 * data and applies the inspector values for angles, intensity, temperature, range and volumetrics.
 * Starting and stopping the ability raise character events and play the matching sound. While this
 * is the current ability, LateUpdate eases the light's rotation toward the character's look
 * rotation.
 */
using SYSALIN.Client.UI;
using SYSALIN.Space;
using FMODUnity;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using System;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using EventHandler = Opsive.Shared.Events.EventHandler;


public partial class UsingFlashlight : Opsive.UltimateCharacterController.Character.Abilities.Ability
{
    [SerializeField]
    public StudioEventEmitter flashlightOnSfx;

    [SerializeField]
    public StudioEventEmitter flashlightOffSfx;

    [SerializeField]
    public UnityEngine.Light flashlight;

    /// <summary>
    /// Being concurrent lets this ability stay active while other abilities run.
    /// </summary>
    public override bool IsConcurrent => true;

    public HDAdditionalLightData _additionalLightSetup;

    public float ShapeOuterRadius
    {
        get => flashlight.innerSpotAngle;
        set => flashlight.innerSpotAngle = value;
    }

    public float ShapeInnerRadiusPercent
    {
        get => flashlight.spotAngle;
        set => flashlight.spotAngle = value;
    }

    public float EmissionIntensity
    {
        get => _additionalLightSetup.intensity;
        set => _additionalLightSetup.intensity = value;
    }

    public float LightTemperature
    {
        get => _additionalLightSetup.colorTemperature;
        set => _additionalLightSetup.colorTemperature = value;
    }

    public float EmissionRange
    {
        get => _additionalLightSetup.range;
        set => _additionalLightSetup.range = value;
    }

    public float VolumetricsMultiplier
    {
        get => _additionalLightSetup.volumetricDimmer;
        set => _additionalLightSetup.volumetricDimmer = value;
    }

    [SerializeField] public bool forceTurnOff = false;
    public bool ForceTurnOff
    {
        get { return forceTurnOff; }
        set
        {
            forceTurnOff = value;
            // Turning off zeroes the spot angle and intensity. Turning back on restores spotAngle
            // from shapeOuterRadius and intensity from emissionIntensity, using the inspector
            // fields rather than any values set through the properties.
            if(value == true)
            {
                flashlight.spotAngle = 0;
                _additionalLightSetup.intensity = 0;
            }
            else
            {
                flashlight.spotAngle = shapeOuterRadius;
                _additionalLightSetup.intensity = emissionIntensity;
            }
        }
    }

    [SerializeField] public float shapeOuterRadius;
    [SerializeField] public float shapeInnerRadiusPercent;
    [SerializeField] public float emissionIntensity;
    [SerializeField] public float lightTemperature;
    [SerializeField] public float emissionRange;
    [SerializeField] public float volumetricsMultiplier;
    [SerializeField] public float flashlightToCursorDistanceTolerance;

    public override bool CanStartAbility()
    {
        // The ability cannot start while InventoryForceUnEquipAbility is set, whatever the base
        // checks say.
        return !InventoryForceUnEquipAbility && base.CanStartAbility();
    }

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        EventHandler.ExecuteEvent(m_GameObject, "OnUsingFlashlightFlashLightActive", true);
        EventHandler.ExecuteEvent(m_GameObject, "OnUsingFlashlightGetReferenceItem");
        flashlightOnSfx.Play();
    }

    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);
        EventHandler.ExecuteEvent(m_GameObject, "OnUsingFlashlightFlashLightActive", false);
        EventHandler.ExecuteEvent(m_GameObject, "OnUsingFlashlightRevertToReferenceItem");
        flashlightOffSfx.Play();
    }

    public override void LateUpdate()
    {
        if (currentAbility == this)
        {
            // innerSpotAngle is reapplied from shapeOuterRadius every frame, overriding any value
            // written through ShapeOuterRadius.
            flashlight.innerSpotAngle = shapeOuterRadius;

            // RotateTowards moves at most 0.075 degrees per frame, so catching up a 30 degree turn
            // takes 400 frames.
            _lightWorldCurrentRotation = Quaternion.RotateTowards(_lightWorldCurrentRotation, CharacterLookRotation(), 0.075f);
            flashlight.transform.rotation = _lightWorldCurrentRotation;
        }
    }

    public float SineStretch(float val)
    {
        // Maps any input through an arctangent into the range 0 to 1; val 0.5 gives 0.5.
        Func<double, float> expanding = (x) =>
        {
            return (float)(Math.Atan(x - 1/2) + (Math.PI/2))/((float)Math.PI);
        };

        var rangedExpanding = (val-0.5f);

        return expanding(rangedExpanding);

    }

    public Quaternion CharacterLookRotation()
    {
        // Composes _lightWorldTargetRotation with the inverse of the character's rotation and this
        // object's rotation. When this object turns with the character, the last two cancel out
        // and the result stays at the target.
        return _lightWorldTargetRotation * Quaternion.Inverse(m_CharacterTransform.rotation) * transform.rotation;
    }

    public override void Awake()
    {
        base.Awake();
        _additionalLightSetup = gameObject.GetComponent<HDAdditionalLightData>();

        //Apply default values from inspector
        flashlight.innerSpotAngle = shapeOuterRadius;
        // The outer spot angle is shapeOuterRadius scaled by shapeInnerRadiusPercent, so 40 and
        // 1.5 give 60, while the inner angle is shapeOuterRadius itself.
        flashlight.spotAngle = shapeOuterRadius * shapeInnerRadiusPercent;
        _additionalLightSetup.intensity = emissionIntensity;
        _additionalLightSetup.colorTemperature = lightTemperature;
        _additionalLightSetup.range = emissionRange;
        _additionalLightSetup.volumetricDimmer = volumetricsMultiplier;

        _lightWorldCurrentRotation = CharacterLookRotation().normalized;
        _lightWorldTargetRotation = CharacterLookRotation().normalized;
    }

    public Quaternion _lightWorldTargetRotation;
    public Quaternion _lightWorldCurrentRotation;
}
