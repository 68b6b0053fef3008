/*
 * Runs the status events listed in eventCollection. Awake hands each one this controller and hooks
 * its OnFire; Start gives it the model and view buses and calls OnCreate; OnDestroy tears it down.
 * Fire writes the log line, then a coroutine waits out any void jump in progress before marking
 * the event active and calling its Fire. Destroy ends an active event and records when it ended.
 * Separately, every system message on the view bus plays a one-shot sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Scanning;
using FMODUnity;
using Gameplay;
using Gameplay.Ship.VoidJump;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class ShipStatusNotificationController : MonoBehaviour
    {
        [SerializeField]
        public ShipStatusEventCollection eventCollection;

        public readonly List<AbstractShipStatusEvent> activeEvents = new();
        /// <summary>
        /// Destroy fills this with the UTC time each event last ended.
        /// </summary>
        public readonly IDictionary<AbstractShipStatusEvent, DateTime> lastFiredEventMap = new Dictionary<AbstractShipStatusEvent, DateTime>();

        public readonly AutoUnsubscribeCollection _listeners = new();

        public VoidJumpSystem _voidJumpSystem;

        public void OnEnable()
        {
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();

            // Without a session scene, no system-message sound is hooked.
            if (localScene != null)
                _listeners.Subscribe(localScene.mainContext.viewEventBus, "SfxBus.SystemMessage", OnSystemMessage);
        }

        public void OnDisable()
        {
            _listeners.ReleaseAll();
        }

        public void Awake()
        {
            // Events are initialized in Awake, so they are wired before Start calls Setup.
            InitializeShipStatusEvents();
            _voidJumpSystem = FindObjectOfType<VoidJumpSystem>();
        }

        public void Start()
        {
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();

            foreach (var statusEvent in eventCollection.EventDefinitions)
            {
                // Each event gets the first ModelEventBus found in the scene and the shared
                // ViewEventBus instance.
                statusEvent.Setup(FindObjectOfType<ModelEventBus>(), ViewEventBus.Instance);
                statusEvent.OnCreate();
            }
        }

        public void OnDestroy()
        {
            foreach (var statusEvent in eventCollection.EventDefinitions)
            {
                statusEvent.OnDestroy();
            }
        }

        public void InitializeShipStatusEvents()
        {
            foreach (var statusEvent in eventCollection.EventDefinitions)
            {
                statusEvent.OnInitialize(this);
                // Remove-then-add keeps a second initialization from doubling the handler.
                statusEvent.OnFire -= OnStatusEventFired;
                statusEvent.OnFire += OnStatusEventFired;
            }
        }

        public void Destroy(AbstractShipStatusEvent statusEvent)
        {
            activeEvents.Remove(statusEvent);
            lastFiredEventMap[statusEvent] = DateTime.UtcNow;
        }

        public void Fire(AbstractShipStatusEvent statusEvent)
        {
            FireLogMessage(statusEvent);
            StartCoroutine(DoFireEvent(statusEvent));
        }

        /// <summary>
        /// An event fired by its own check goes the controller's way first (log line, wait for the
        /// jump); an active one is voiced, and stops being active once its message has played.
        /// </summary>
        public void OnStatusEventFired(AbstractShipStatusEvent statusEvent)
        {
            if (!activeEvents.Contains(statusEvent))
            {
                Fire(statusEvent);
                return;
            }

            var speakerEvent = statusEvent.SpeakerEvent;
            if (speakerEvent != null && SYSALIN.Client.Audio.VoiceController.Instance != null)
            {
                // The event stays active until the voice line finishes, and the callback then ends
                // it.
                SYSALIN.Client.Audio.VoiceController.Instance.PlayMessage(speakerEvent, statusEvent.EventPriority, _ => Destroy(statusEvent), -1, statusEvent.Unqueueable);
            }
            else
            {
                Destroy(statusEvent);
            }
        }

        public IEnumerator DoFireEvent(AbstractShipStatusEvent statusEvent)
        {
            if (_voidJumpSystem != null
                && _voidJumpSystem.IsJumpInProgress)
            {
                // Events fired during a void jump are held until the jump ends before they become
                // active.
                yield return new WaitUntil(() => _voidJumpSystem.IsJumpInProgress == false);
            }

            activeEvents.Add(statusEvent);
            statusEvent.Fire();
        }

        public void FireLogMessage(AbstractShipStatusEvent statusEvent)
        {
            // An event that is already active is not logged again.
            if (statusEvent.logEvent
                && activeEvents.Contains(statusEvent) == false)
            {
                ShipLogUtilities.WriteToLog($"{statusEvent.logMessage}");
            }
        }

        public void OnSystemMessage(short portraitIndex, short soundIndex)
        {
            // Unity's null check catches a destroyed controller that the bus still calls.
            if (this == null)
            {
                return;
            }
            
            RuntimeManager.PlayOneShot(eventCollection.onSystemMessageEvent);
        }
    }
}
