/*
 * Switches a module's looping audio between off, boot and on emitters to follow its power state.
 * Initialize silences every emitter, picks a starting state from the module's current
 * functionality, and then subscribes this object's attributed handlers on the module. OnDestroy
 * stops pending coroutines, drops those subscriptions and silences the emitters again. Turning on
 * plays the boot emitter, then switches to the on emitter after delayedPowerOnSfx seconds.
 */
#nullable enable
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using System.Collections;
using UnityEngine;
using SYSALIN.Client.Ship.Interactions;
using FMODUnity;

public class ModuleStateAudioController : MonoBehaviour, IModuleStateListener
{
    [SerializeField] public float delayedPowerOnSfx;
    
    [SerializeField] public StudioEventEmitter offEmitter;
    [SerializeField] public StudioEventEmitter bootEmitter;
    [SerializeField] public StudioEventEmitter onEmitter;
    [SerializeField] public StudioEventEmitter onOutsideEmitter;
    public CellModule? ownerModule;
    public readonly AutoUnsubscribeCollection listeners = new();

    public virtual void Initialize(CellModule module)
    {
        ownerModule = module;
        
        EnableStateEmitter(offEmitter,false);
        EnableStateEmitter(onEmitter,false);
        EnableStateEmitter(bootEmitter,false);
        EnableStateEmitter(onOutsideEmitter,false);

        if (ownerModule.CurrentFunctionality == Functionality.POWERED_PARTIAL)
        {
            Debug.Log("Turning on audio if Partial");
            // Partial power goes through the normal boot-then-on sequence.
            OnPowerStateChange(true);
        }
        else if (ownerModule.CurrentFunctionality == Functionality.POWERED_FULL)
        {
            onEmitter.PlayOneShot();
            // Moves the on emitter's timeline to the power handler's elapsed time, cast to int, so
            // a module that was already running resumes partway through rather than from the
            // start.
            onEmitter.SetTimelinePosition((int)ownerModule.ShipModulePowerHandlerElapsedTime);
            EnableStateEmitter(onEmitter,true);
        }
        else
        {
            Debug.LogError("Module audio initialized in a power state besides POWERED_PARTIAL or POWERED_FULL");
        }
        
        listeners.AddAllMethodsWithAttribute<OnFunctionalityChangeAttribute>(ownerModule, this);
    }

    public void OnDestroy()
    {
        
        DCoroutineInvoker.Instance.StopAllCoroutines(this);
        listeners.Dispose();
        EnableStateEmitter(offEmitter,false);
        EnableStateEmitter(bootEmitter,false);
        EnableStateEmitter(onEmitter,false);
        EnableStateEmitter(onOutsideEmitter,false);
    }

    public void OnPowerStateChange(bool isOn)
    {
        if (listeners.IsAnyDisposed)
        {
            return;
        }
        
        if (isOn)
        {
            EnableStateEmitter(offEmitter,false);
            EnableStateEmitter(bootEmitter,true);
            EnableStateEmitter(onEmitter,false);
            EnableStateEmitter(onOutsideEmitter,false);
            DCoroutineInvoker.Instance.StartCoroutine(DelayedPowerOnSfx(), this);
        }
        else
        {
            EnableStateEmitter(offEmitter,true);
            EnableStateEmitter(bootEmitter,false);
            EnableStateEmitter(onEmitter,false);
            EnableStateEmitter(onOutsideEmitter,false);
            // Stopping the coroutines cancels any pending switch to the on emitter, so turning off
            // quickly after turning on does not bring the on emitter back.
            DCoroutineInvoker.Instance.StopAllCoroutines(this);
        }
    }

    public IEnumerator DelayedPowerOnSfx()
    {
        yield return new WaitForSeconds(delayedPowerOnSfx);
        EnableStateEmitter(bootEmitter,false);
        EnableStateEmitter(onEmitter,true);
    }

    /// <summary>
    /// Null emitters are skipped. Enabling starts playback only if the emitter is not already
    /// playing, then sets volume to 1. Disabling leaves the event playing at volume 0, so a later
    /// enable continues it without restarting.
    /// </summary>
    public void EnableStateEmitter(StudioEventEmitter emitter, bool enable)
    {
        if (emitter == null)
        {
            return;
        }
        
        if (enable == true)
        {
            if (emitter.IsPlaying() == false)
            {
                emitter.Play();
            }
            emitter.EventInstance.setVolume(1f);
        }
        else
        {
            if (emitter.IsPlaying() == true)
            {
                emitter.EventInstance.setVolume(0f);
            }
        }
    }
}
