/*
 * Mission behaviour driven by a TimerObject's remaining time. For Scenario missions, Run
 * subscribes to the timer's modifier changes and adds a 0.75 time multiplier when waypoint
 * jumping. It then applies the scenario's timer modifiers and calls Validate. OnModifiersChanged
 * resets the timer to the scenario's duration. End drops that subscription. UpdateFeedback reports
 * elapsed or remaining time, and CheckCompletionState sets RPCState to setsCompletionState when
 * the timer runs out.
 */
using SYSALIN.Game.Scenarios;
using System;
using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public partial class WaitForTimerObject : MissionBehaviour, IMissionEmphasizedUIElement
    {
        [SerializeField]
        public Client.Utils.CsObjectReference target;

        [SerializeField]
        public MissionPhase setsCompletionState;

        [SerializeField]
        public CompletionScope scope;
        public enum CompletionScope : byte
        {
            This,
            EntireMission
        }

        [SerializeField]
        public SliderDirection countDirection;
        public enum SliderDirection : byte
        {
            Up,
            Down
        }

        /// <summary>
        /// Every use tests this with Unity's implicit bool conversion, so a missing or destroyed
        /// timer reads as 0 seconds and never completes.
        /// </summary>
        [NonSerialized]
        public TimerObject TimerObject;

        [SerializeField]
        public BehaviourDisplayTypes behDisplayTypes;
        public BehaviourDisplayTypes BehDisplayTypes { get => behDisplayTypes; }
        public override float UpdateInterval { get => 0f; }

        public Action<float> ValueChanged { get; set; }
        public float GetValue() => TimerObject ? TimerObject.TimeRemainingS : 0f;
        public string GetLabel() => $"{GetValue():0.0}".WithColor(Style.Gameplay.Colors.TACTICAL_COLOR_WHITE_TEXT).WithSize(Style.Gameplay.Fonts.COLOR_BHVR_HEADER_TEXT);

        public override void Run()
        {
            if (mission is Scenario scenario)
            {
                if (TimerObject)
                {
                    // End removes this handler, so Run and End must be paired to avoid a stale
                    // subscription.
                    TimerObject.OnModifiersChanged += OnModifiersChanged;

                    if (scenario.waypointJumping)
                        TimerObject.AddTimeMultipliers += 0.75f;

                    TimerObject.AddModifiers(scenario.TimerModifiers);
                }

                // Runs for every Scenario mission, even when no TimerObject is present.
                Validate(MissionResultFlags.Completed | MissionResultFlags.OutOfBounds);
            }
        }

        public override void End(MissionResult result)
        {
            if (TimerObject)
                TimerObject.OnModifiersChanged -= OnModifiersChanged;
        }

        public void OnModifiersChanged()
        {
            if (mission is Scenario scenario && TimerObject)
            {
                // Called each time the timer's modifiers change. It passes the scenario's
                // timerDuration and false to UpdateDuration.
                TimerObject.UpdateDuration(scenario.timerDuration, false);
            }
        }

        /// <summary>
        /// For a 60 s timer with 45 s remaining, Up reports 15 s elapsed and Down reports 45 s
        /// remaining.
        /// </summary>
        public override void UpdateFeedback()
        {
            float value = GetValue();
            float durationValue = TimerObject ? TimerObject.GetDuration() : 0f;

            switch (countDirection)
            {
                case SliderDirection.Up:
                    ValueChanged?.Invoke(durationValue - value);
                    break;
                case SliderDirection.Down:
                    ValueChanged?.Invoke(value);
                    break;
            }
        }

        public override void CheckCompletionState()
        {
            if (TimerObject)
            {
                switch (countDirection)
                {
                    // Duration minus remaining >= duration reduces to remaining <= 0, so Up
                    // completes at the same moment as Down.
                    case SliderDirection.Up:
                        // Completes once the elapsed time reaches the full duration.
                        if (TimerObject.GetDuration() - GetValue() >= TimerObject.GetDuration())
                            RPCState = setsCompletionState;
                        break;
                    case SliderDirection.Down:
                        if (GetValue() <= 0f)
                            RPCState = setsCompletionState;
                        break;
                }
            }
        }

        /// <summary>
        /// Yields the timer's own marker first, then one marker for each StatMod.
        /// </summary>
        public override IEnumerable<Transform> GetMarkerTargets()
        {
            if (!TimerObject)
                yield break;

            yield return TimerObject.MarkerTransform;

            foreach (StatMod item in TimerObject.StatMods)
            {
                yield return item.MarkerTransform;
            }
        }
    }
}
