/*
 * Gives audio and camera feedback for player ship events. Hull hits shake the camera with an
 * intensity and duration derived from the damage. Danger state changes play an alarm-on or
 * alarm-off sound, and module degradation plays a failure sound on the ship. Only the degradation
 * event is subscribed here, on enable, and that subscription is cleared on disable.
 */
using System;
using SYSALIN.Client.Combat;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using FMODUnity;
using UnityEngine;

public class PlayerShipEffects : MonoBehaviour
{
    /// <summary>
    /// Each string event path carries FMOD's marker for migrating into the EventReference field
    /// after it; playback uses only the reference fields.
    /// </summary>
    [SerializeField]
    [EventRef(MigrateTo = "enemiesAlarmOffReference")]
    public string enemiesAlarmOff;

    [SerializeField]
    public EventReference enemiesAlarmOffReference;

    [SerializeField]
    [EventRef(MigrateTo = "enemiesAlarmOnReference")]
    public string enemiesAlarmOn;

    [SerializeField]
    public EventReference enemiesAlarmOnReference;

    [SerializeField]
    [EventRef(MigrateTo = "moduleFailureAudioReference")]
    public string moduleFailureAudio;

    [SerializeField]
    public EventReference moduleFailureAudioReference;

    [SerializeField]
    public CameraShakeEffectTrigger hullHitShakeTrigger;

    [SerializeField]
    public float minDamageClamp;

    [SerializeField]
    public float maxDamageClamp;

    [Header("Shake intensity")]
    [SerializeField]
    public float minShakeIntensity;

    [SerializeField]
    public float maxShakeIntensity;

    [SerializeField]
    public AnimationCurve shakeIntensityCurve;

    [Header("Shake duration")]
    [SerializeField]
    public float minShakeDuration;

    [SerializeField]
    public float maxShakeDuration;

    [SerializeField]
    public AnimationCurve shakeDurationCurve;

    [SerializeField]
    public float warningStateOffset;

    [SerializeField]
    public float clearStateOffset;

    public readonly SYSALIN.Network.AutoUnsubscribeCollection _listeners = new();
    public SYSALIN.Space.PlayerControlledShip _playership;

    public void OnEnable()
    {
        _listeners
            .Subscribe(GameEvents.OnModuleDegraded.Do(OnModuleFailure));
    }


    public void OnPlayerShipHit(Damage damage)
    {
        // Both values come from Utils.Map, given the damage amount, the damage clamp range, the
        // target range and a curve; the same trigger object is reused for every hit.
        hullHitShakeTrigger.intensity = (float)Utils.Map(damage.Amount, minDamageClamp, maxDamageClamp, minShakeIntensity, maxShakeIntensity, shakeIntensityCurve);
        hullHitShakeTrigger.duration = (float)Utils.Map(damage.Amount, minDamageClamp, maxDamageClamp, minShakeDuration, maxShakeDuration, shakeDurationCurve);
        CameraShakeEffectTrigger.Shake(hullHitShakeTrigger);
    }

    public void OnDisable()
    {
        _listeners.ClearSubscriptions();
    }

    public void OnPlayerShipDangerState(ShipDangerState state)
    {
        // Sounds play only when _playership is set; while it is null both branches are skipped.
        if (state.OnState.Value && _playership != null)
        {
            DelayedAlarmOn();
        }
        else if (!state.OnState.Value && _playership != null)
        {
            DelayedAlarmOff();
        }
    }

    public void DelayedAlarmOff()
    {
        FMODUnity.RuntimeManager.PlayOneShot(enemiesAlarmOffReference);
    }

    public void DelayedAlarmOn()
    {
        FMODUnity.RuntimeManager.PlayOneShot(enemiesAlarmOnReference);
    }

    public void OnModuleFailure(SYSALIN.Ship.Modules.CellModule module)
    {
        AudioManager.OnPlayerShip.PlayOneShot(moduleFailureAudioReference);
    }
}
