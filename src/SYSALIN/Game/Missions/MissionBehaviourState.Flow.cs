using System;
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Client.UserData;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The course of a behaviour state: its behaviours, when its phase starts and ends, how it came
    /// out, and its phase across the network.
    /// </summary>
    public partial class MissionBehaviourState
    {
        /// <summary>
        /// Raised when the state becomes active, and when it leaves the active phase; every state
        /// also publishes itself on MissionBehaviourConst.Started and Ended then.
        /// </summary>
        public event Action<MissionBehaviourState> OnPhaseStarted;
        public event Action<MissionBehaviourState> OnPhaseEnded;

        public readonly List<MissionBehaviour> Behaviours = new List<MissionBehaviour>();

        public MissionPhase _lastPhase;

        public MissionBehaviourState()
        {
            PhaseChanged += RaisePhaseNotices;
        }

        public MissionBehaviourState(int index, MissionBehaviour behaviour) : this()
        {
            Index = index;
            Behaviour = behaviour;
            if (behaviour != null)
            {
                Behaviours.Add(behaviour);
                behaviour.OwnerBehaviourState = this;
            }
        }

        public MissionPhase MissionPhase => Phase;

        public bool InPhase => Phase == MissionPhase.Active;

        /// <summary>
        /// True once the state has been through its phase: completed, failed or ended.
        /// </summary>
        public bool HasRun => (Phase & (MissionPhase.Completed | MissionPhase.Failed | MissionPhase.Ended)) != 0;

        /// <summary>
        /// The result the state stands for: success when completed, defeat when failed, none
        /// otherwise.
        /// </summary>
        public QuestResult CompletionState =>
            Phase.HasFlag(MissionPhase.Completed) ? QuestResult.Success :
            Phase.HasFlag(MissionPhase.Failed) ? QuestResult.Defeat :
            QuestResult.None;

        public void RaisePhaseNotices(MissionBehaviourState state)
        {
            bool wasActive = _lastPhase == MissionPhase.Active;
            _lastPhase = Phase;
            if (Phase == MissionPhase.Active)
            {
                OnPhaseStarted?.Invoke(this);
                MissionBehaviourConst.Started.Publish(this);
            }
            else if (wasActive)
            {
                OnPhaseEnded?.Invoke(this);
                MissionBehaviourConst.Ended.Publish(this);
            }
        }

        /// <summary>
        /// Ends every behaviour with the mission's result and marks the state ended, keeping
        /// whether it was completed or failed.
        /// </summary>
        public void End(MissionResult result)
        {
            foreach (var behaviour in Behaviours)
            {
                behaviour.End(result);
            }
            SetPhase((Phase & (MissionPhase.Completed | MissionPhase.Failed | MissionPhase.Timeout)) | MissionPhase.Ended);
        }

        public void Dispose()
        {
            OnPhaseStarted = null;
            OnPhaseEnded = null;
            Behaviours.Clear();
        }

        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            stream.SendNext((int)Phase);
        }

        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            SetPhase((MissionPhase)(int)stream.ReceiveNext());
        }
    }
}
