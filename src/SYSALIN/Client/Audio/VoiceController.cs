/*
 * Plays queued voice sequences one at a time through FMOD. PlayMessage builds a VoiceSequenceState
 * and drops it if speech is off or its priority is filtered. Otherwise it starts the sequence at
 * once, or inserts it into voiceSequenceQueue by priority while another sequence plays.
 * StartNextMessage moves the head of the queue into the PlayMessageRoutine coroutine, which plays
 * each voice event in turn, publishes begin and complete messages, and then calls StartNextMessage
 * again, so the queue drains itself. ForceEndMessage empties the queue and stops both the current
 * event and the coroutine.
 */
using SYSALIN.Client.UI;
using SYSALIN.Client.Utils;
using SYSALIN.Core;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Status;
using System;
using System.Collections;
using System.Collections.Generic;
using FMOD;
using FMOD.Studio;
using FMODUnity;
using Opsive.UltimateCharacterController.Objects;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
    public partial class VoiceController : MonoBehaviour
    {
        /// <summary>
        /// Singleton slot set in Awake, so the most recent Awake wins.
        /// </summary>
        private static VoiceController _instance;
        public static VoiceController Instance
        {
            get
            {
                return _instance;
            }
            private set => _instance = value;
        }

        [EventRef(MigrateTo = "voiceEventNameReference")]
        [SerializeField]
        private string voiceEventName;
        [SerializeField]
        private EventReference voiceEventNameReference;

        [EventRef(MigrateTo = "brokenVoiceEventNameReference")]
        [SerializeField]
        private string brokenVoiceEventName;
        [SerializeField]
        private EventReference brokenVoiceEventNameReference;
        
        [EventRef(MigrateTo = "voiceDetachedEventNameReference")]
        [SerializeField]
        private string voiceDetachedEventName;
        [SerializeField]
        private EventReference voiceDetachedEventNameReference;
        [SerializeField]
        private CsObjectReference homunculusRef;

        /// <summary>
        /// Pending sequences, kept in descending priority value by the insertion in PlayMessage.
        /// The sequence that is playing has already been removed from this list.
        /// </summary>
        private readonly List<VoiceSequenceState> voiceSequenceQueue = new();

        /// <summary>
        /// Kept in a field so the delegate handed to FMOD stays referenced for as long as instances
        /// may call it.
        /// </summary>
        private FMOD.Studio.EVENT_CALLBACK voiceCallback;
        /// <summary>
        /// Non-null while a sequence plays. PlayMessage uses it to decide between queuing a message
        /// and starting it immediately.
        /// </summary>
        private Coroutine voiceRoutine;
        private EventInstance currentEventInstance;
        /// <summary>
        /// False until Start, and it stays false when homunculusRef is unassigned. While it is
        /// false, PlayMessage drops every message.
        /// </summary>
        private bool _isSpeakAllowed = false;
        /// <summary>
        /// Priority flags whose messages PlayMessage drops. An unqueueable message appended at the
        /// tail of the queue adds four notification priorities to this set.
        /// </summary>
        public AbstractShipStatusEvent.NotificationEventPriority IgnoredPriorities;

        public void Awake()
        {
            Instance = this;
        }

        public void OnEnable()
        {
            this.BindListener();
        }

        public void OnDisable()
        {
            this.UnbindListener();
        }

        /// <summary>
        /// Ship death cuts off the current voice line and every queued one.
        /// </summary>
        public void PlayerShipDeathInitiated()
        {
            ForceEndMessage();
        }

        public void Start()
        {
            // Assigned before any message can play, because _isSpeakAllowed only becomes true on
            // the next line.
            voiceCallback = VoiceEventCallback;
            _isSpeakAllowed = homunculusRef != null;
        }

        /// <summary>
        /// Does nothing on an empty queue. Otherwise it removes the head before starting it.
        /// </summary>
        public void StartNextMessage()
        {
            if (voiceSequenceQueue.Count > 0)
            {
                var playableVoiceSequence = voiceSequenceQueue[0];
                voiceSequenceQueue.RemoveAt(0);
                voiceRoutine = this.StartCoroutine(PlayMessageRoutine(playableVoiceSequence));
            }
        }

        /// <summary>
        /// Completion is published with a null state, so the interrupted sequence's own
        /// EndedCallback is not invoked. Clearing voiceRoutine lets the next PlayMessage start
        /// playback immediately.
        /// </summary>
        public void ForceEndMessage()
        {
            voiceSequenceQueue.Clear();
            EndMessage(null, true);
            if (currentEventInstance.isValid())
            {
                currentEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            }
            if (voiceRoutine != null)
            {
                StopCoroutine(voiceRoutine);
                voiceRoutine = null;
            }
        }

        /// <summary>
        /// Broadcasts ChatterMsgComplete first and then calls the sequence's callback. A null
        /// sequence only broadcasts.
        /// </summary>
        public void EndMessage(VoiceSequenceState voiceSequence, bool isComplete)
        {
            MessageHub.Instance.Publish<VoiceSequenceState, bool>(voiceSequence, isComplete, AudioEvents.ChatterMsgComplete);

            voiceSequence?.EndedCallback?.Invoke(isComplete);
        }

        /// <summary>
        /// Broadcasts completion with no sequence, without touching the queue or the current
        /// playback.
        /// </summary>
        public void EndOngoingMessage()
        {
            MessageHub.Instance.Publish<VoiceSequenceState, bool>(null, true, AudioEvents.ChatterMsgComplete);
        }

        /// <summary>
        /// For each voice event, publishes ChatterMsgBegin, chooses a plain or broken voice event
        /// and an object to place it at based on the key, starts a new FMOD instance, polls it once
        /// per frame until it stops or becomes invalid, and then releases it.
        /// </summary>
        public IEnumerator PlayMessageRoutine(VoiceSequenceState voiceSequence)
        {
            var events = voiceSequence.Sequence.VoiceEvents;
            for (int i = 0; i < events.Count; ++i)
            {
                var row = events[i];
                VoiceDatabase.GetMessage(row.VoiceKey);
                MessageHub.Instance.Publish<VoiceSequenceState>(voiceSequence, AudioEvents.ChatterMsgBegin);

                // Without speech permission, the begin message is still published for each event,
                // but nothing plays.
                if (!_isSpeakAllowed)
                    continue;

                bool broken;
                GameObject characterToAttachTo;

                // Example: Destroyed_Reactor uses the broken voice placed at the homunculus
                // carryable, and Destroyed_Hull uses the plain voice at the same place. Any
                // unlisted key plays the plain voice at this controller's object.
                switch (row.VoiceKey)
                {
                    case "Destroyed_Hull":
                        broken = false;
                        var hullCarryable = FindHomunculusCarryable();
                        characterToAttachTo = hullCarryable != null ? hullCarryable.gameObject : gameObject;
                        break;
                    case "Combat_Repaired_Hull":
                    case "Combat_Repaired_Reactor":
                    case "Combat_Repaired_Thrusters":
                    case "Combat_Repaired_Jumpdrive":
                    case "Combat_Repaired_Weapon":
                    case "Destroyed_Reactor":
                    case "Destroyed_Thrusters":
                    case "Destroyed_Jumdrive":
                    case "Destroyed_Weapon":
                        broken = true;
                        var deviceCarryable = FindHomunculusCarryable();
                        characterToAttachTo = deviceCarryable != null ? deviceCarryable.gameObject : gameObject;
                        break;
                    case "Detached_HullWarning":
                    case "Detached_ReactorWarning":
                    case "Detached_ThrustersWarning":
                    case "Detached_JumpdriveWarning":
                    case "Detached_WeaponWarning":
                        broken = false;
                        // Detached warnings are placed at the first CarryableController found in
                        // the scene, or at this object if there is none.
                        var carryableController = (CarryableController)FindObjectOfType(typeof(CarryableController));
                        characterToAttachTo = carryableController != null ? carryableController.gameObject : gameObject;
                        break;
                    default:
                        broken = false;
                        characterToAttachTo = gameObject;
                        break;
                }

                currentEventInstance = RuntimeManager.CreateInstance(broken ? brokenVoiceEventNameReference : voiceEventNameReference);
                // The position is set once when the instance is created and is not updated while
                // it plays.
                currentEventInstance.set3DAttributes(RuntimeUtils.To3DAttributes(characterToAttachTo));
                // Requests marker and stop callbacks from the static handler, which returns OK
                // without doing anything.
                currentEventInstance.setCallback(voiceCallback, EVENT_CALLBACK_TYPE.TIMELINE_MARKER | EVENT_CALLBACK_TYPE.STOPPED);
                currentEventInstance.start();

                PLAYBACK_STATE playbackState;
                // Waits at least one frame before the first playback state check.
                do
                {
                    yield return null;
                    currentEventInstance.getPlaybackState(out playbackState);
                }
                while (currentEventInstance.isValid() && playbackState != PLAYBACK_STATE.STOPPED);

                currentEventInstance.release();
            }

            EndMessage(voiceSequence, true);

            // voiceRoutine is cleared before StartNextMessage, so it stays null when the queue is
            // empty and the next PlayMessage starts playback directly.
            yield return null;
            voiceRoutine = null;
            StartNextMessage();
        }

        /// <summary>
        /// Returns the carryable of the first navigation device that is a homunculus lifeform. It
        /// returns null when there is no such device or that device is not a ShipHomunculus.
        /// </summary>
        public CarryableObject FindHomunculusCarryable()
        {
            foreach (var navigation in DeviceRegistry.GlobalInstance.GetNavigations())
            {
                if (navigation is ILifeform lifeform && lifeform.GetIdentityType() == IdentityType.Homunculus)
                    return (lifeform as ShipHomunculus)?.carryableObject;
            }
            return null;
        }

        /// <summary>
        /// MonoPInvokeCallback marks this static method as callable from native code under AOT
        /// compilation such as IL2CPP.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(EVENT_CALLBACK))]
        public static FMOD.RESULT VoiceEventCallback(EVENT_CALLBACK_TYPE type, System.IntPtr instancePtr, System.IntPtr parameterPtr)
        {
            return RESULT.OK;
        }

        /// <summary>
        /// A dropped message never calls endedCallback. Drops happen when speech is disabled, when
        /// the priority is in IgnoredPriorities, or when it is below a non-zero
        /// Subscription.MinimumPriority.
        /// </summary>
        public void PlayMessage(string id, AbstractShipStatusEvent.NotificationEventPriority priority, Action<bool> endedCallback = null, short characterPortraitIndex = -1, bool unqueueable = false)
        {
            // Do not queue voice messages when isSpeakingAllowed is false
            if (!_isSpeakAllowed || IgnoredPriorities.HasFlag(priority)) return;
            if (Subscription.MinimumPriority != 0 && priority < Subscription.MinimumPriority) return;

            // If the ID is an alarm or a click, don't retrigger if on the same sequence
            // back to back
            if ((id.Contains("Alarm") || id.Contains("Click")) && voiceSequenceQueue.Count > 0)
            {
                // A matching head is reported complete and removed before the new copy is
                // inserted, so the new copy replaces it instead of queuing behind it.
                var nextSequence = voiceSequenceQueue[0].Sequence;
                if (id == nextSequence.Id)
                {
                    MessageHub.Instance.Publish<VoiceSequenceState, bool>(voiceSequenceQueue[0], true, AudioEvents.ChatterMsgComplete);
                    voiceSequenceQueue.RemoveAt(0);
                }
            }

            // The two vital-init ids get a one-event sequence whose voice key is the id itself,
            // using the given portrait index. Other ids come from VoiceDatabase, which returns
            // null for an unknown id.
            var voiceSequence = id != DashboardMessages.VitalInitWarningMessageId && id != DashboardMessages.VitalInitAllDeviceMessageId
                ? VoiceDatabase.GetSequenceState(id, priority, endedCallback)
                : new VoiceSequenceState(new VoiceSequence
                {
                    id = id,
                    CharacterPortraitIndex = characterPortraitIndex,
                    voiceEvents = new List<VoiceSequenceEvent> {
                        new VoiceSequenceEvent()
                        {
                            voiceKey = id
                        }
                    }
                }, priority, endedCallback);
            if (voiceSequence == null)
                return;

            // Inserts before the first queued entry whose priority is less than or equal to the
            // new one, so a new entry goes ahead of older entries with the same priority. Example:
            // queued 4, 2, 1 with a new 2 matches at index 1; the loop leaves index at 2 and the
            // decrement brings it back to 1, giving 4, 2 (new), 2, 1. A priority below every
            // queued one leaves found false and appends.
            if (voiceRoutine != null)
            {
                // find where to insert the voice sequence
                var index = 0;
                var found = false;
                var soundNotificationArray = voiceSequenceQueue.ToArray();
                if (soundNotificationArray.Length != 0)
                {
                    while (!found && soundNotificationArray.Length > index)
                    {
                        if (soundNotificationArray[index].Priority <= priority)
                            found = true;

                        index++;
                    }
                }

                // if priority was found, bump everything up by 1
                if (found)
                    index--;

                voiceSequenceQueue.Insert(index, voiceSequence);

                // Only an unqueueable message that ends up at the tail adds the flags, and this
                // method never removes them.
                if (!found) //Unqeueable suspends subseq priorities.
                    IgnoredPriorities |= unqueueable ? AbstractShipStatusEvent.NotificationEventPriority.MainLow | AbstractShipStatusEvent.NotificationEventPriority.Low | AbstractShipStatusEvent.NotificationEventPriority.High | AbstractShipStatusEvent.NotificationEventPriority.Critical : 0;

            }
            else
            {
                // Idle case: the sequence is queued and started at once.
                voiceSequenceQueue.Add(voiceSequence);
                StartNextMessage();
            }
        }
    }
}
