/*
 * Timer behaviour measured in whole seconds of Photon network time. Run works out an effective
 * duration and stores startTime and CompleteTime. CheckCompletionState compares GetValue with
 * these and sets RPCState to setsCompletionState once the limit is reached. For Scenario missions
 * it also hooks CancelCompetionState onto mission.Ended. UpdateFeedback pushes the value to the
 * UI. It also sends countdown audio events through MissionManager's interaction-event RPC.
 */
using SYSALIN.Game.Scenarios;
using SYSALIN.Network;
using Photon.Pun;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public partial class WaitDuration : MissionBehaviour, IMissionEmphasizedUIElement, IPunSplitSerialize
    {
        /// <summary>
        /// In Run, only EntireMission applies the difficulty, player-count and wave modifiers, and
        /// only when the mission is a Scenario.
        /// </summary>
        public enum CompletionScope
        {
            This,
            EntireMission,
        }

        /// <summary>
        /// Up completes when GetValue drops to 0 or below. Down completes when GetValue reaches
        /// CompleteTime.
        /// </summary>
        public enum SliderDirection
        {
            Up,
            Down
        }

        [Serializable]
        public class DifficultyDurationModifier
        {
            public DifficultyModifier Difficulty;
            public float DurationModifier;
        }

        [Serializable]
        public class PlayerCountDurationModifier
        {
            [Range(1, 6)]
            public int PlayerCount;
            public float DurationAdditiveModifier;
        }

        [Serializable]
        public class WaveCountDurationModifier
        {
            public int WaveIndex;
            public float DurationAdditiveModifier;
        }

        [SerializeField]
        public float duration;

        [SerializeField]
        public List<DifficultyDurationModifier> sectorDifficultyDurationModifiers;

        [SerializeField]
        public List<PlayerCountDurationModifier> playerCountDurationModifiers;

        [SerializeField]
        public List<WaveCountDurationModifier> waveCountDurationModifiers;

        [SerializeField]
        public MissionPhase setsCompletionState;

        [SerializeField]
        public CompletionScope scope;

        [SerializeField]
        public SliderDirection countDirection;

        [SerializeField]
        public bool getsCancelledInVoid;

        /// <summary>
        /// Both times are whole seconds truncated from PhotonNetwork.Time, so every client that
        /// runs Run shares the same network clock.
        /// </summary>
        public int startTime;
        public int CompleteTime;

        /// <summary>
        /// The second last seen by PlayCountdownSound, so each countdown sound plays once per
        /// second value.
        /// </summary>
        [NonSerialized]
        public int PreviousSecondsLeft;

        public Action<float> ValueChanged { get; set; }
        [SerializeField]
        public BehaviourDisplayTypes behDisplayTypes;
        public BehaviourDisplayTypes BehDisplayTypes { get => behDisplayTypes; }

        public bool remoteInitialized = false;

        public const int PLAY_COUNTDOWN_SOUND_THRESHOLD = 10; //seconds to countdown

        public string GetLabel() => $"{GetValue():0.0}".WithColor(Style.Gameplay.Colors.TACTICAL_COLOR_WHITE_TEXT).WithSize(Style.Gameplay.Fonts.COLOR_BHVR_HEADER_TEXT);

        public override float UpdateInterval { get => 0f; }


        /// <summary>
        /// The quarter for waypoint jumping and the multiplier are applied before the additions, so
        /// additive seconds are never scaled. For example, 120 s with waypoint jumping becomes 30,
        /// then ×2 for difficulty gives 60, +15 for players gives 75, and +10 for the wave gives
        /// 85. With a network time of 1000, CompleteTime is then 1085.
        /// </summary>
        public override void Run()
        {
            float duration = this.duration;

            if (mission is Scenario scenario && scenario.waypointJumping)
                duration *= 0.25f;

            // Apply the manual difficulty to the duration if able.
            if (scope == CompletionScope.EntireMission && mission is Scenario activeScenario)
            {
                // Under EntireMission in a Scenario, all three modifier lists are read through
                // Count, so they must not be null. Find takes the first matching entry, so a
                // duplicate difficulty, player count or wave index is ignored.
                if (sectorDifficultyDurationModifiers.Count > 0)
                {
                    var difficulty = activeScenario.ActiveDifficultyModifier;
                    var durModifierData = sectorDifficultyDurationModifiers.Find(durModData => difficulty == durModData.Difficulty);
                    if (durModifierData != null)
                        duration *= durModifierData.DurationModifier;
                }

                if (playerCountDurationModifiers.Count > 0)
                {
                    int playerCount = GameController.Instance.PlayerObjectLocal.Photon_PlayerCount_EditorProps();
                    var playerCountModifierData = playerCountDurationModifiers.Find(playerCountModData => playerCount == playerCountModData.PlayerCount);

                    if (playerCountModifierData != null)
                        duration += playerCountModifierData.DurationAdditiveModifier;
                }

                if (waveCountDurationModifiers.Count > 0)
                {
                    int waveIndex = GameController.Instance.GameSession.ActiveWaveIndex;
                    var waveCountModifierData = waveCountDurationModifiers.Find(waveCountModData => waveIndex == waveCountModData.WaveIndex);

                    if (waveCountModifierData != null)
                        duration += waveCountModifierData.DurationAdditiveModifier;
                }
            }

            startTime = (int)PhotonNetwork.Time;

            // The sum is truncated to an int. A duration of 85.7 with a startTime of 1000 gives
            // 1085.
            CompleteTime = (int)(duration + startTime);
        }

        public override void CheckCompletionState()
        {
            var value = GetValue();

            switch (countDirection)
            {
                case SliderDirection.Up:
                    if (value <= 0f)
                    {
                        if (mission is Scenario)
                            mission.Ended += CancelCompetionState;

                        RPCState = setsCompletionState;
                    }
                    break;
                case SliderDirection.Down:
                    if (value >= CompleteTime)
                    {
                        if (mission is Scenario)
                            mission.Ended += CancelCompetionState;

                        RPCState = setsCompletionState;
                    }
                    break;
            }
        }

        public override void UpdateFeedback()
        {
            ValueChanged?.Invoke(GetValue());

            // The seconds left are CompleteTime minus GetValue, truncated toward zero before being
            // passed to PlayCountdownSound.
            PlayCountdownSound((int)(CompleteTime - GetValue()));
        }

        /// <summary>
        /// Sets the timer to complete the given number of seconds from now and skips every
        /// modifier.
        /// </summary>
        public void DebugSetCompleteTime(float time)
        {
            startTime = (int)PhotonNetwork.Time;

            CompleteTime = (int)(time + startTime);
        }

        /// <summary>
        /// Fires only when the second changed since the last call and is at most 10. At 10 it sends
        /// the start cue, and 9 down to 0 each send their own cue. Negative values send nothing.
        /// PreviousSecondsLeft starts at 0, so a first call that already yields 0 plays no
        /// completion cue.
        /// </summary>
        public void PlayCountdownSound(int secondsLeft)
        {
            if (secondsLeft != PreviousSecondsLeft && secondsLeft <= PLAY_COUNTDOWN_SOUND_THRESHOLD)
            {
                if (secondsLeft == PLAY_COUNTDOWN_SOUND_THRESHOLD)
                {
                    MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_START);
                }

                switch (secondsLeft)
                {
                    case 9:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_NINE);
                        break;
                    case 8:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_EIGHT);
                        break;
                    case 7:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_SEVEN);
                        break;
                    case 6:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_SIX);
                        break;
                    case 5:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_FIVE);
                        break;
                    case 4:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_FOUR);
                        break;
                    case 3:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_THREE);
                        break;
                    case 2:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_TWO);
                        break;
                    case 1:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_ONE);
                        break;
                    case 0:
                        MissionManager.Instance.SendInteractionEvent(Scenario.AUDIO_MISSION_TIMER_COMPLETE);
                        break;
                }
            }

            // Updated on every call, including above the threshold, so the cue for 10 plays when
            // the count first arrives at 10.
            PreviousSecondsLeft = secondsLeft;
        }

        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        /// <summary>
        /// Reads nothing from the stream. It only sets remoteInitialized once GetValue is positive
        /// and Validate(OutOfBounds) returns false, and the flag is never cleared here.
        /// </summary>
        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            if (!remoteInitialized && GetValue() > 0 && !Validate(MissionResultFlags.OutOfBounds))
            {
                remoteInitialized = true;
            }
        }
    }
}
