/*
 * Plays impact audio through FMOD emitters when a hit's speed reaches ImpactThreshold. Hits arrive
 * from three places: Unity's OnCollisionEnter, and the simulated collision and trigger callbacks
 * of ISimulatedCollisionListener. Every entry point checks CanPlayFX first. That gate mutes the
 * first two seconds after a level load and enforces a minimum gap between plays, kept in
 * nextAllowedPlayEffectTime. The metal emitter takes priority, and at most one emitter plays per
 * hit.
 */
using SYSALIN;
using FMOD.Studio;
using FMODUnity;
using Gameplay.SpacePlatforms;
using UnityEngine;

public class CG_RigidBodyFX : MonoBehaviour, ISimulatedCollisionListener
{
    [SerializeField] public StudioEventEmitter metalImpactAudio;
    [SerializeField] public StudioEventEmitter fleshImpactAudio;
    /// <summary>
    /// Used only for the metal emitter; the flesh emitter is addressed by velocityParameterId
    /// instead.
    /// </summary>
    [SerializeField] public string velocityParameterName;
    /// <summary>
    /// Scales the impact speed into the FMOD parameter: 15 m/s × 0.01 gives 0.15.
    /// </summary>
    [SerializeField] public float velocityAudioModifier = 0.01f;

    /// <summary>
    /// A speed, compared in squared form; 0 lets every hit through.
    /// </summary>
    [Range(0, 100)]
    [SerializeField] public float ImpactThreshold = 0;

    /// <summary>
    /// Read in Start from the first parameter of whichever emitter is assigned; only the flesh path
    /// uses it.
    /// </summary>
    public PARAMETER_ID velocityParameterId;

    public Rigidbody rigidBody;
    public Rigidbody Rigidbody => rigidBody;
    /// <summary>
    /// A timeSinceLevelLoad value, per component, before which no further effect may play; all
    /// three entry points set and read it.
    /// </summary>
    public float nextAllowedPlayEffectTime;

    public const float StartupMuteDelay = 2.0f; // To avoid obnoxious audio upon loads
    public const float MinGlobalFxInterval = 0.2f; // Global clamp to avoid obnoxiousness of many effects colliding with the player vessel at once

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        if (metalImpactAudio != null)
        {
            // Indexes Params[0], so the emitter must have at least one parameter configured.
            velocityParameterId = metalImpactAudio.Params[0].ID;
        }
        else if (fleshImpactAudio != null)
        {
            velocityParameterId = fleshImpactAudio.Params[0].ID;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnCollisionEnter(Collision collision)
    {
        if (CanPlayFX == false) return;

        var relativeVelocity = collision.relativeVelocity;
        var relativeVelocityMagnitudeSq = relativeVelocity.sqrMagnitude;
        // Comparing squares avoids a square root: a threshold of 5 is checked against 25.
        if (relativeVelocityMagnitudeSq >= ImpactThreshold * ImpactThreshold)
        {
            TryPlaySound(collision);
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnSimulatedCollisionEnter(Collision collision)
    {
        if (CanPlayFX == false) return;
        
        var relativeVelocity = collision.relativeVelocity;
        var relativeVelocityMagnitudeSq = relativeVelocity.sqrMagnitude;
        if (relativeVelocityMagnitudeSq >= ImpactThreshold * ImpactThreshold)
        {
            TryPlaySound(collision);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnSimulatedTriggerEnter(Collider collider)
    {
        if (CanPlayFX == false) return;

        // An other collider without a rigidbody counts as standing still.
        var otherVelocity = collider.attachedRigidbody != null ? collider.attachedRigidbody.velocity : Vector3.zero;
        // Without an assigned rigidBody the relative velocity is zero, so only a threshold of 0
        // lets the hit through.
        var relativeVelocity = Rigidbody != null ? (Rigidbody.velocity - otherVelocity) : Vector3.zero;
        var relativeVelocityMagnitudeSq = relativeVelocity.sqrMagnitude;
        if (relativeVelocityMagnitudeSq >= ImpactThreshold * ImpactThreshold)
        {
            // The cooldown starts before anything plays, as it does in TryPlaySound.
            nextAllowedPlayEffectTime = Time.timeSinceLevelLoad + MinGlobalFxInterval;
            if (metalImpactAudio != null)
            {
                metalImpactAudio.SetParameter(velocityParameterName, relativeVelocity.magnitude * velocityAudioModifier);
                metalImpactAudio.Play();
            }
            else if (fleshImpactAudio != null)
            {
                fleshImpactAudio.SetParameter(velocityParameterId, relativeVelocity.magnitude * velocityAudioModifier);
                fleshImpactAudio.Play();
            }
        }
    }

    /// <summary>
    /// Both checks are strict: nothing plays at exactly 2.0 s, and after a play at 10.0 the next
    /// one must come strictly after 10.2.
    /// </summary>
    public bool CanPlayFX => Time.timeSinceLevelLoad > StartupMuteDelay && nextAllowedPlayEffectTime < Time.timeSinceLevelLoad;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void TryPlaySound(Collision collision)
    {
        // Set even when neither emitter is assigned, so the cooldown still applies.
        nextAllowedPlayEffectTime = Time.timeSinceLevelLoad + MinGlobalFxInterval;
        if (metalImpactAudio != null)
        {
            var relativeVelocity = collision.relativeVelocity;
            metalImpactAudio.SetParameter(velocityParameterName, relativeVelocity.magnitude * velocityAudioModifier);
            metalImpactAudio.Play();
        }
        else if (fleshImpactAudio != null)
        {
            var relativeVelocity = collision.relativeVelocity;
            fleshImpactAudio.SetParameter(velocityParameterId, relativeVelocity.magnitude * velocityAudioModifier);
            fleshImpactAudio.Play();
        }
    }
}
