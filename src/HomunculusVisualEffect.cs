/*
 * Shows the speaker's lit or unlit object, an eject-feedback object and the eject warning diode
 * according to whether the carryable is being carried and whether its homunculus is controlling.
 * Carry changes arrive through the carryable's OnCarried. Speech arrives through Homunculus's
 * static broadcast events, which change the visuals only while the object is carried. Awake
 * subscribes and OnDestroy unsubscribes. Two context-menu methods exercise the speech path from
 * the editor.
 */
using UnityEngine;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Network;
using Gameplay.Carryables;
using Sirenix.OdinInspector;
using System.Runtime.CompilerServices;

/// <summary>
/// This is a helper MonoBehaviour that hides/shows a speaker and the diode speaker visual objects
/// by checking whether it is inserted into the docking socket and whether it is currently talking.
/// </summary>
public partial class HomunculusVisualEffect : MonoBehaviour
{
    /// <summary>
    /// This must be assigned, because Awake dereferences it when subscribing.
    /// </summary>
    [SerializeField] public SYSALIN.Objects.CarryableObject carryableObject;
    [SerializeField] public GameObject speakerLit;
    [SerializeField] public Diode speakerLitdiode;
    [SerializeField] public Diode warningDiode;
    [SerializeField] public GameObject speakerUnlit;
    [SerializeField] public GameObject ejectFeedbackObject;
    
    public readonly AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        // These are static events, so they must be removed in OnDestroy or they would keep
        // invoking this destroyed component.
        Homunculus.OnSpeakerBroadcastRequest += OnSpeakerEvent;
        Homunculus.OnSpeakerBroadcastInterrupted += OnSpeakerInterrupted;
        carryableObject.OnCarried += CarryableObjectOnOnCarried;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CarryableObjectOnOnCarried(Gameplay.Carryables.ICarrier obj)
    {
        // The carrier argument is ignored, and the state is read from IsBeingCarried instead.
        bool isCarried = carryableObject.IsBeingCarried;
        
        if (!isCarried)
        {
            speakerLit.SetActive(false);
            speakerUnlit.SetActive(false);
            // One OnGhostableDestroyed subscription is added each time the object is set down, and
            // each firing of OnSystemForcedShutdown removes one.
            GhostObject.OnGhostableDestroyed += OnSystemForcedShutdown;
            // isCarried is false at this point, so this hides the eject feedback.
            ejectFeedbackObject.SetActive(isCarried);
            GetPin<HomunculusModulePin>().EjectWarningDiode.SetOff();
            return;
        }

        // isControlled is true only when the object's data is a Homunculus with isControlling set.
        // Any other data counts as not controlled.
        bool isControlled = carryableObject?.ObjectData is Homunculus h && h.isControlling;
        
        // isCarried is always true here. A controlling homunculus shows the lit speaker, and a
        // non-controlling one shows the unlit speaker.
        speakerLit.SetActive(isCarried && isControlled);
        speakerUnlit.SetActive(isCarried && !isControlled);

        // The eject feedback follows control: it is visible only while the homunculus is
        // controlling.
        ejectFeedbackObject.SetActive(isControlled);
        
        GetPin<HomunculusModulePin>().EjectWarningDiode.SetOff();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSystemForcedShutdown()
    {
        // The handler only removes its own subscription and changes no visuals.
        GhostObject.OnGhostableDestroyed -= OnSystemForcedShutdown;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        Homunculus.OnSpeakerBroadcastRequest -= OnSpeakerEvent;
        Homunculus.OnSpeakerBroadcastInterrupted -= OnSpeakerInterrupted;

        // The carryable may already be destroyed during teardown, so Unity's null check guards the
        // unsubscribe.
        if (carryableObject)
        {
            carryableObject.OnCarried -= CarryableObjectOnOnCarried;
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSpeakerEvent(string voiceKey, short characterPortraitIndex)
    {
        // Broadcasts are ignored while the object is not carried, so both speaker objects stay
        // hidden.
        if (!carryableObject.IsBeingCarried)
            return;
        
        // A null, empty or whitespace voiceKey shows the unlit speaker, and any other key shows
        // the lit one.
        speakerLit.SetActive(!string.IsNullOrWhiteSpace(voiceKey));
        speakerUnlit.SetActive(string.IsNullOrWhiteSpace(voiceKey));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSpeakerInterrupted()
    {
        if (!carryableObject.IsBeingCarried)
            return;
        
        // An interruption always returns the speaker to its unlit state.
        speakerLit.SetActive(false);
        speakerUnlit.SetActive(true);
    }
    
    [ContextMenu("Trigger event")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TriggerSpeakerEvent()
    {
        // The callback passed to SpeakRandomLine restores the unlit speaker, matching
        // SpeakFinished.
        var portraitIndex = Homunculus.GetNextCharacterIndex(0);
        DialogueSystem.Instance.SpeakRandomLine(portraitIndex, "HOMUNCULUS", 
        () =>
        {
            speakerLit.SetActive(false);
            speakerUnlit.SetActive(true);
        });
    }
    
    [ContextMenu("Complete event")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpeakFinished()
    {
        speakerLit.SetActive(false);
        speakerUnlit.SetActive(true);
    }
}
