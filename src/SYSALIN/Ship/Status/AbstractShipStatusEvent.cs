using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using SYSALIN.Client;
using SYSALIN.Client.Audio;
using SYSALIN.Client.Utils;
using SYSALIN.Network;
using SYSALIN.Ship.LogEvents;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Serialization;
using LocalPlayer = SYSALIN.Game.Player.LocalPlayer;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// Base for data assets that listen on the model bus in Setup and raise OnFire; listeners are
    /// dropped in OnDisable.
    /// </summary>
    public abstract partial class AbstractShipStatusEvent : ScriptableObject
    {
        public enum Context { OnlyInQuest, OnlyInHub, Always = 99 }
        /// <summary>
        /// One bit each, so that the voice's ignored priorities combine and test as flags; a
        /// higher value is more urgent and goes first in the voice's queue.
        /// </summary>
        [Flags]
        public enum NotificationEventPriority : byte { Critical = 128, Important = 32, Notification = 16, Hint = 8, Flavour = 4, MainLow = 2, Low = 1, High = 64 }

        public event Action<AbstractShipStatusEvent> OnFire;

        /**
         * gameplay-related
         */
        [SerializeField] public LogEventType eventType;
        [SerializeField] public Context showContext = Context.OnlyInQuest;
        /// <summary>
        /// For example 30 means the event is suppressed if it fires again before enough time, as
        /// judged by the log event gate, has passed.
        /// </summary>
        [Tooltip("Means: -1 'occurs once', 0 'occurs every time', any other value 'is suppressed if occurs more often than'")]
        [SerializeField] public int maxFrequency = -1;

        /**
         * ui-related
         */
        [SerializeField] public NotificationEventPriority priority;

        [FormerlySerializedAs("hasLogMessage")]
        [SerializeField] public bool HasLogMessage;
        [FormerlySerializedAs("eventLogMessage")]
        [SerializeField] public DefaultableLocalizedString EventLogMessage;
        [SerializeField] public bool logMessageIgnoresFrequency;
        public bool Unqueueable;
        [SerializeField] public float delay;

        /**
         * audio-related
         */
        [SpeakerEvent, SerializeField] public List<string> speakerEvents = new List<string>();

        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        public DefaultableLocalizedString LogMessageLocalizedString => EventLogMessage;
        public NotificationEventPriority EventPriority => priority;
        public LogEventType EventType => eventType;
        public float Delay => delay;
        public int MaximumFrequency => maxFrequency;
        /// <summary>
        /// If the event has a speaker-event set randomly choose one of them.
        /// </summary>
        /// <returns>
        /// A string contain a random speaker-even
        /// </returns>
        public string SpeakerEvent => GetRandomSpeakerEvent();
        public bool LogMessageIgnoresFrequency => logMessageIgnoresFrequency;

        public string GetRandomSpeakerEvent()
        {
            // Returns null when the list is null or empty.
            if (speakerEvents is not { Count: > 0 })
                return null;

            // Integer Range excludes the upper bound, so the index stays inside the list.
            var rnd = UnityEngine.Random.Range(0, speakerEvents.Count);

            return speakerEvents[rnd];
        }

        public virtual string GetLogMessage()
        {
            return EventLogMessage.GetLocalizedString();
        }


        public virtual void Setup(ModelEventBus mb, ViewEventBus vb)
        { 
            
        }

        /// <summary>
        /// Only positive maxFrequency consults the time gate; -1 and 0 both return true here.
        /// </summary>
        public bool IsValid()
        {
            // maxFrequency = -1: fire only once
            if (maxFrequency < 0)
                return true;

            // maxFrequency = 0: always fine
            if (maxFrequency == 0)
                return true;

            // maxFrequency > 0: fire within time limit
            return ShipStatus.LogEventGate.HasBeenLongEnoughSinceLast(this);
        }

        public void Fire()
        {
            OnFire?.Invoke(this);
        }

        /// <summary>
        /// The outcome of checking an event's condition: met, not met, or met and at once re-armed
        /// so that the next check may fire again.
        /// </summary>
        public enum CheckResult { CheckTrue, CheckFalse, CheckAndReverse }

        /// <summary>
        /// CheckTrue once the event has fired and is waiting for its condition to drop.
        /// </summary>
        public CheckResult _checkedState = CheckResult.CheckFalse;

        /// <summary>
        /// Fires when the result is CheckTrue or CheckAndReverse and the frequency gate allows it.
        /// After a CheckTrue the held state becomes stateAfterFire (CheckFalse re-arms at once);
        /// any other result re-arms. With onlyOnChange, a result equal to the held state does
        /// nothing.
        /// </summary>
        public void CheckState(CheckResult result, CheckResult stateAfterFire = CheckResult.CheckTrue, bool onlyOnChange = false)
        {
            if (onlyOnChange && result == _checkedState)
                return;

            if (result != CheckResult.CheckFalse && IsValid())
                Fire();

            _checkedState = result == CheckResult.CheckTrue ? stateAfterFire : CheckResult.CheckFalse;
        }

        public void CheckState(bool condition, CheckResult stateAfterFire = CheckResult.CheckTrue, bool onlyOnChange = false)
        {
            CheckState(condition ? CheckResult.CheckTrue : CheckResult.CheckFalse, stateAfterFire, onlyOnChange);
        }

        public virtual void OnDisable()
        {
            _listeners.UnsubscribeAll();
        }
    }


    /// <summary>
    /// Lets a log message carry the name of the object that triggered it.
    /// </summary>
    public abstract partial class AbstractShipStatusEventWithReplacement : AbstractShipStatusEvent
    {
        [SerializeField] public bool performReplacement = false;
        public string chatLogMessageWithReplacement = null;

        public override string GetLogMessage()
        {
            if(performReplacement && chatLogMessageWithReplacement != null)
                return chatLogMessageWithReplacement;

            return base.GetLogMessage();
        }

        public void ReplaceString(IEnvironmentalObject environmentalObject, Action onCompleted)
        {
            // The object's localized name is set first, and for a SpaceCraft it is overwritten by
            // the ship name once that arrives.
            if (environmentalObject is {LogInfo: { }})
                EventLogMessage.SetReplacementVariable(environmentalObject.LogInfo?.LocalizedName);

           
            if (environmentalObject is SpaceCraft)
            {
                var playerControlledShip = LocalPlayer.GetPlayerShip(environmentalObject as SpaceCraft);
                // The ship name arrives through a callback, so onCompleted may run later than this
                // call; the message is only built inside that callback.
                playerControlledShip.GetShipName(
                    nickName =>
                    {
                        EventLogMessage.SetReplacementVariable(nickName);
                        chatLogMessageWithReplacement = EventLogMessage.GetLocalizedString();
                        performReplacement = true;
                        onCompleted();
                    }
                );
            }
            else
            {
                chatLogMessageWithReplacement = EventLogMessage.GetLocalizedString();
                performReplacement = true;
                onCompleted();
            }
        }
    }
    
}
