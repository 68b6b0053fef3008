using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// Keeps the sector's twists and raises the global restart that moves every twist on to its
    /// next interval.
    /// </summary>
    public partial class SectorTwistManager : MonoBehaviour
    {
        public static SectorTwistManager Instance { get; private set; }

        /// <summary>
        /// Raised for every twist at the start of a new twist interval.
        /// </summary>
        public static event Action OnGlobalSectorTwistRestart;

        public readonly List<SectorTwist> SectorTwists = new List<SectorTwist>();

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void AddSectorTwist(SectorTwist twist)
        {
            if (twist != null && !SectorTwists.Contains(twist))
            {
                SectorTwists.Add(twist);
                twist.enteredTime = networkManager.ServerTime.Tick;
                twistsOnEnable.Invoke(twist);
                if (twist.Occurence == Occurence.Constant)
                {
                    StartWarning(twist);
                }
                else if (_nextRestartTime <= 0)
                {
                    ScheduleRestart(twist);
                }
            }
        }

        public void RemoveSectorTwist(SectorTwist twist)
        {
            if (SectorTwists.Remove(twist))
            {
                twistOnDisabled.Invoke(twist);
            }
        }

        /// <summary>
        /// Room time (seconds) of the next global restart; 0 while none is scheduled.
        /// </summary>
        public double _nextRestartTime;

        /// <summary>
        /// Raises the global restart when its time comes, then schedules the next interval.
        /// </summary>
        public void Update()
        {
            if (_nextRestartTime <= 0 || networkManager.ServerTime.TimeAsDouble < _nextRestartTime)
            {
                return;
            }

            _nextRestartTime = 0;
            RestartAll();
            if (SectorTwists.Count > 0)
            {
                ScheduleRestart(SectorTwists[0]);
            }
        }

        public void ScheduleRestart(SectorTwist twist)
        {
            var settings = twist.intervalSettings;
            _nextRestartTime = networkManager.ServerTime.TimeAsDouble + settings.RestartInterval + UnityEngine.Random.Range(0f, settings.RestartIntervalJitter);
        }

        /// <summary>
        /// A constant twist warns first (its warning voice and listeners); the restart after its
        /// warning time turns it on.
        /// </summary>
        public void StartWarning(SectorTwist twist)
        {
            twist.SetState(TwistState.Warning);
            twist.OnWarningState?.Invoke(twist);
            if (Audio.VoiceController.Instance != null && !string.IsNullOrEmpty(twist.warningVoice))
            {
                Audio.VoiceController.Instance.PlayMessage(twist.warningVoice, SYSALIN.Ship.Status.AbstractShipStatusEvent.NotificationEventPriority.Critical);
            }

            _nextRestartTime = networkManager.ServerTime.TimeAsDouble + twist.WarningTime;
        }

        /// <summary>
        /// Starts the next interval of every twist.
        /// </summary>
        public static void RestartAll()
        {
            OnGlobalSectorTwistRestart?.Invoke();
        }
    }
}
