/*
 * Drives a looping proximity alarm through an FMOD Studio emitter. Awake looks up the "Proximity"
 * parameter's ID once. OnDangerProximity writes a danger value into that parameter through the
 * cached ID, so Awake must run before the first call. Disabling the component stops the emitter.
 */
using SYSALIN.Network;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using FMODUnity;
using UnityEngine;

public class AudioAlarmTrigger : MonoBehaviour
{
    public const string PROXIMITY_PARAMETER_NAME = "Proximity";
    
    [SerializeField]
    private StudioEventEmitter proximityAlarmEmitter;
    [SerializeField]
    private Vector3 cellEmitterOffset;

    private readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

    private FMOD.Studio.PARAMETER_ID _proximityParameterId;

    public void Awake()
    {
        proximityAlarmEmitter.EventDescription.getParameterDescriptionByName(PROXIMITY_PARAMETER_NAME, out FMOD.Studio.PARAMETER_DESCRIPTION parameterDescription);
        _proximityParameterId = parameterDescription.id;
    }

    public void OnDestroy()
    {
        _listeners.UnsubscribeAll();
    }

    public void OnDisable()
    {
        proximityAlarmEmitter.Stop();
    }
    
    public void OnDangerProximity(float dangerFactor)
    {
        proximityAlarmEmitter.SetParameter(_proximityParameterId, dangerFactor);
    }
}
