/*
 * Tracks a mission's result against the TargetState flags. LoadDynamicContent looks up the mission
 * by its data before activation. Activate checks the current state once, then subscribes to the
 * mission's flag changes, and Deactivate unsubscribes. Without a mission, Activate logs an error
 * and does nothing else.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public class MissionStateChanged : AbstractScenarioClassifierCondition, IDynamicScenarioLogic
    {
        public MissionData data;
        public MissionResultFlags TargetState;
        /// <summary>
        /// Not serialized; it is set by the constructor or found in LoadDynamicContent.
        /// </summary>
        [NonSerialized]
        public Mission mission;
        [Space]
        [SerializeField]
        public bool TriggerStaysTrue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MissionStateChanged(Mission mission, MissionResultFlags targetState)
        {
            this.mission = mission;
            TargetState = targetState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Activate()
        {
            if (mission == null)
            {
                Debug.LogError($"No Mission when trying to activate MissionStateChanged condition in scenario {classifierOwner.scenarioOwner.Asset.name} classifier {classifierOwner.classifierId}");
                return;
            }
            
            // Lets the condition start true if the mission is already in a target state. HasFlag
            // is true when every bit of the state is also in TargetState, and a zero state always
            // matches.
            if (TargetState.HasFlag(mission.State))
                SetValue(true, BuildContext(this));
            
            // Plain += subscription; Deactivate removes it.
            mission.onFlagChanged += OnMissionStateChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Deactivate(bool gracefulShutdown)
        {
            if (mission != null)
                mission.onFlagChanged -= OnMissionStateChanged;
            base.Deactivate(gracefulShutdown);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMissionStateChanged(Mission m, MissionResult missionResult)
        {
            // A non-matching result clears the value only when TriggerStaysTrue is off and the new
            // result differs from the previous one.
            if (TargetState.HasFlag(missionResult.newResult))
                SetValue(true, BuildContext(this));
            else if (!TriggerStaysTrue && missionResult.newResult != missionResult.prevResult)
                SetValue(false, BuildContext(this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Validate()
        {
            // With no mission, it returns before the reset and leaves IsTrue unchanged.
            if (mission == null)
            {
                Debug.LogWarning($"No mission when trying to activate MissionStateChanged condition in scenario {classifierOwner.scenarioOwner.Asset.name} classifier {classifierOwner.classifierId}");
                return;
            }

            IsTrue = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetDescription()
        {
            // Used in validation error messages and in ToString.
            if (this.data != null)
                return nameof(MissionStateChanged) + $" (Mission {this.data.GetAssetName()} State {TargetState})";
            return nameof(MissionStateChanged) + $" (Missing Mission Data)";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            // Finds the first mission whose missionData equals data. If none is found, the mission
            // set earlier is kept.
            Mission mission = null;

            if (mission == null)
                mission = MissionManager.Missions.FirstOrDefault(m => m.missionData == data);

            if (mission != null)
                this.mission = mission;
        }
    }
}
