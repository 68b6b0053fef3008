using System;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// What the mission list and the highlighted panel read from a behaviour.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// A global behaviour concerns the whole mission and gets no highlighted panel.
        /// </summary>
        public bool isGlobal;

        /// <summary>
        /// Set once the behaviour's panel has been started; cleared so it can start again.
        /// </summary>
        [NonSerialized] public bool triggered;

        /// <summary>
        /// The resource the behaviour is about, if any.
        /// </summary>
        [SerializeReference] public MissionResource missionResource;

        /// <summary>
        /// Phase of the state that owns the behaviour; inactive without one.
        /// </summary>
        public MissionPhase currentState => OwnerBehaviourState != null ? OwnerBehaviourState.Phase : MissionPhase.Inactive;
    }
}
