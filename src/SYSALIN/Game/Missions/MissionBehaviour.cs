using System;
using System.Collections.Generic;
using SYSALIN.Network;
using Code.Utilities.Attributes;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public abstract partial class MissionBehaviour
    {
        public Action<MissionBehaviour> OnInitialized;
        public event Action<MissionBehaviour> Updated;

        [BoolToggleButtons("Hidden Mission Behavior", "Visible Mission Behavior")]
        public bool IsHidden;
        
        [SerializeField] public DefaultableLocalizedString objectiveTextDefaultable;
        public virtual DefaultableLocalizedString DefaultableText => objectiveTextDefaultable;

        public virtual string ObjectiveText => objectiveTextDefaultable.String;

        public Sprite overrideMarkerIcon;
        public virtual Sprite ObjectiveIcon => overrideMarkerIcon;

        [FormerlySerializedAs("showMarkers")]
        [SerializeField] public bool ShowMarkers;

        [FormerlySerializedAs("isOptional")]
        public bool IsOptional;

        [NonSerialized] public Mission OwnerMission;
        [NonSerialized] public MissionBehaviourState OwnerBehaviourState;

        public float _nextAutoUpdateTime;

        /// <summary>
        /// The info text, shown in the lower left.
        /// Things like tank counts, health percentages for a phase, subtitles, etc, go here.
        /// </summary>
        [NonSerialized]
        public string InfoText;

        /// <summary>
        /// The update interval, in seconds, for <see cref="UpdateState"/> calls.
        /// The exact interval is indeterminant.
        /// </summary>
        public virtual float UpdateInterval => 2.0f;
        /// <summary>
        /// Uses fixed time, so the check only advances with physics steps.
        /// </summary>
        public bool ShouldAutoUpdate => Time.fixedTime >= _nextAutoUpdateTime;

        public readonly AutoUnsubscribeCollection _listeners = new();

        /// <summary>
        /// Called by <see cref="MissionBehaviourState.Begin"/>. Called whenever
        /// the phase enters this state.
        /// </summary>
        public virtual void Run() { }
        public Dictionary<int, List<ObjectMarkerData>> marks;

        /// <summary>
        /// Owners are set before Run so that overrides can reach the mission and state; UpdateState
        /// then runs once immediately.
        /// </summary>
        public void Run(Mission mission, MissionBehaviourState behaviourState)
        {
            OwnerMission = mission;
            OwnerBehaviourState = behaviourState;

            Run();
            OnInitialized?.Invoke(this);

            // This does nothing except update unity components 
            // that may be holding onto state.
            UpdateState();
        }

        /// <summary>
        /// Any per-running instance state should be stored on <see cref="OwnerBehaviourState"/>
        ///
        /// Called:
        /// Once the behaviour starts (after <see cref="Run"/>)
        ///
        /// Repeatedly:
        /// Every <see cref="UpdateInterval" /> seconds if <see cref="ShouldAutoUpdate"/>
        /// Every time a mission state finishes
        /// 
        /// Once when a mission state exits its phase
        /// </summary>
        public void UpdateState()
        {
            // Completion is checked before feedback and listeners are notified, so both see the
            // new state.
            CheckCompletionState();
            UpdateFeedback();
            InvokeUpdated();
        }

        /// <summary>
        /// Called both when a behaviour ends normally, and when it completes fully. Allows
        /// this behaviour to, for example, clean up networked event listeners.
        /// </summary>
        public virtual void End(MissionResult result)
        {
            // Listeners are cleared before the final update, so that update runs without the
            // networked event subscriptions.
            _listeners.Clear();
            UpdateState();
        }

        public virtual void OnDestroy()
        {

        }

        /// <summary>
        /// Gets objects to mark on a compass
        /// </summary>
        public virtual IEnumerable<Transform> GetMarkerTargets()
        {
            yield break;
        }

        /// <summary>
        /// Update the combat/navigation feedback
        /// </summary>
        public virtual void UpdateFeedback()
        {
            
        }

        /// <summary>
        /// Determines the completion state. Sets both InfoText and CompletionState. Overrides of this
        /// method should call the base method at the end.
        /// </summary>
        public virtual void CheckCompletionState()
        {
            
        }
        
        public void InvokeUpdated()
        {
            Updated?.Invoke(this);
        }

        /// <summary>
        /// Always returns false with an empty list.
        /// </summary>
        public bool TryGetTransformsForMarkers(out List<Transform> targets)
        {
            targets = new List<Transform>();
            return false;
        }
        
        public string GetDescription()
        {
            return ObjectiveText;
        }
    }
}
