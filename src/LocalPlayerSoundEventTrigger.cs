/*
 * Plays or stops one FMOD emitter when a collider on the local-player interaction layer enters or
 * leaves this trigger, with the action for each edge chosen in the inspector.
 */
using Opsive.UltimateCharacterController.Utility;
using UnityEngine;
using FMODUnity;
using Cinemachine.PostFX;
using SYSALIN.Game.Player;
using SYSALIN.Game;

public class LocalPlayerSoundEventTrigger : MonoBehaviour
{
    public enum TriggerEventBehavior
    {
        Play,
        Stop
    }
    
    [SerializeField]
    public StudioEventEmitter soundEmitter;

    [SerializeField]
    public TriggerEventBehavior behaviorOnTriggerEnter;
    [SerializeField]
    public TriggerEventBehavior behaviorOnTriggerExit;

    [SerializeField]
    public bool triggerEnterOnEnable;

    public void OnEnable()
    {
        // Applies the enter behavior on every enable with no layer check, since no collider is
        // involved.
        if (triggerEnterOnEnable == true)
        {
            HandleTriggerEvent(behaviorOnTriggerEnter);
        }
    }

    public void OnTriggerEnter(UnityEngine.Collider other)
    {
        // Exact layer equality; colliders on any other layer are ignored.
        if (other.gameObject.layer == LayerManager.LocalPlayerInteraction)
        {
            HandleTriggerEvent(behaviorOnTriggerEnter);
        }
    }

    public void OnTriggerExit(UnityEngine.Collider other)
    {
        if(other.gameObject.layer == LayerManager.LocalPlayerInteraction)
        {
            HandleTriggerEvent(behaviorOnTriggerExit);
        }
    }

    public void HandleTriggerEvent(TriggerEventBehavior eventBehavior)
    {
        // Both enum values are handled, so each call either plays or stops the emitter.
        switch (eventBehavior)
        {
            case TriggerEventBehavior.Play:
                soundEmitter.Play();
                break;

            case TriggerEventBehavior.Stop:
                soundEmitter.Stop();
                break;
        }

        return;
    }
}
