/*
 * Quantity destroy step with a deadline. The mission fails once a started timer runs out, and it
 * is completed once the destroyed count reaches the needed count in time. Depending on which flags
 * are set, the timer starts immediately, when the player's ship is attacked, or at the first
 * counted destruction. Refunds can push the deadline back. UpdateFeedback shows the seconds left
 * and plays countdown sounds over the last ten seconds.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class DestroyOrbitObjectInQuantityWithTimer : DestroyOrbitObjectInQuantity
    {
        public const int PLAY_COUNTDOWN_SOUND_THRESHOLD = 10;
        [SerializeField] public float timerDuration;
        [Tooltip("If set, refund this much time per successful destruction.")]
        [SerializeField] public float timeRefundOnDestruction = 0.0f;
        [SerializeField] public bool startTimerImmediately;
        [SerializeField] public bool startTimerOnAggressionTowardsPlayer;
        [SerializeField] public bool startTimerOnFirstDestruction;
        
        /// <summary>
        /// Deadline on the same scale as TimeManager's UnpausedTimeSinceStart, which it is compared
        /// with.
        /// </summary>
        public float _completeTime;
        /// <summary>
        /// Last second a countdown sound was played for, so seconds two to ten each sound once.
        /// </summary>
        public int _previousSecondsLeft;
        /// <summary>
        /// Until this is set, the deadline is ignored and the mission cannot fail on time.
        /// </summary>
        public bool _timerStarted;

        public override float UpdateInterval => 0;
        
        public override void OnSectorSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
        {
            // The count taken before the base call shows whether the base actually counted this
            // removal, so the timer starts and a refund is given only for a counted kill.
            int destroyedBefore = DestroyedCount;

            base.OnSectorSpaceObjectRemoved(sector, orbitObject);

            if (!_timerStarted && startTimerOnFirstDestruction && DestroyedCount > destroyedBefore)
            {
                // The first counted destruction starts the timer, so a refund for that same kill
                // is added to the new deadline.
                _completeTime = (float) (SDOSingleton<TimeManager>.Instance.UnpausedTimeSinceStart + timerDuration);
                _timerStarted = true;
            }

            if (timeRefundOnDestruction > 0 && DestroyedCount > destroyedBefore)
            {
                // Example: a deadline of 200 with a refund of 5 moves to 205 for each counted
                // kill.
                _completeTime += timeRefundOnDestruction;
            }
        }

        public override void Run()
        {
            base.Run();
            
            SetupUI();

            // The timer first shows the full duration before any countdown.
            MissionUICounter.showTimer = true;
            MissionUICounter.SetTimer(timerDuration.ToString());
            
            GameSystem.EventManager.BeginListening<ShipDangerState>(CsEvent.OnDangerState, OnPlayerShipDangerState, false);
            GameSystem.EventManager.BeginListening<VoidJumpInstanceData>(EventId.OnJumped, OnImpulseJumperStateChanged, false);

            if (startTimerImmediately)
            {
                _completeTime = (float) (SDOSingleton<TimeManager>.Instance.UnpausedTimeSinceStart + timerDuration);
                _timerStarted = true;
            }
        }
        
        public void OnPlayerShipDangerState(ShipDangerState shipDangerState)
        {
            if (!startTimerOnAggressionTowardsPlayer)
                return;

            // Each ATTACKED state sets a fresh deadline from now, even if the timer is already
            // running.
            if (shipDangerState == ShipDangerState.ATTACKED)
            {
                _completeTime = (float) (SDOSingleton<TimeManager>.Instance.UnpausedTimeSinceStart + timerDuration);
                _timerStarted = true;
            }
            
            CheckCompletionState();
        }

        public override void CheckCompletionState()
        {
            if (!Enabled)
                return;

            if (!ObjectRequired.HasValue())
                return;

            // Example: a deadline of 130 checked at time 130 counts as up, since the test uses <=.
            bool timeIsUp = _timerStarted && _completeTime <= SDOSingleton<TimeManager>.Instance.UnpausedTimeSinceStart;
            
            // A needed count of zero or less never completes. Time running out fails the mission
            // only while it is neither failed nor completed. When the count is met first,
            // completion is reported to MissionManager once.
            if (NeededCount <= 0 || DestroyedCount < NeededCount || timeIsUp)
            {
                if (!Failed && !Completed)
                if (timeIsUp)
                {
                    Failed = true;
                    return;
                }
            }
            else
            {
                if (!Failed && !Completed)
                {
                    MissionManager.OnCompleted(this);
                    Completed = true;

                }
            }
        
        }

        public override void UpdateFeedback()
        {
            if (ObjectRequired.LinkedObject == null)
                return;

            // The cast truncates toward zero, so 5.5 seconds left shows 5.
            int updateSecondsLeft = (int)(_completeTime - SDOSingleton<TimeManager>.Instance.UnpausedTimeSinceStart);
            
            // When the counter is missing, this call sets up the UI instead of updating the timer
            // text.
            if (MissionUICounter == null)
            {
                SetupUI();
            }
            else
            {
                MissionUICounter.SetTimer(updateSecondsLeft.ToString());
            }

            PlayCountdownSound(updateSecondsLeft);
        }

        public void PlayCountdownSound(int secondsLeft)
        {
            // Sounds play only for 1 to 10 seconds left; zero or less is silent.
            if (secondsLeft > PLAY_COUNTDOWN_SOUND_THRESHOLD)
                return;

            switch (secondsLeft)
            {
                case <= 0:
                    return;
                // With zero already handled, this case is exactly one second, which uses its own
                // sound.
                case <= 1:
                    _previousSecondsLeft = secondsLeft;
                    SDOSingleton<SoundManager>.TryPlaySound("Mission_Countdown_10");
                    return;
            }
            
            // Repeated calls within the same second play nothing.
            if (_previousSecondsLeft == secondsLeft)
                return;
            
            _previousSecondsLeft = secondsLeft;
            SDOSingleton<SoundManager>.TryPlaySound("Mission_Countdown");
        }
    }
}
