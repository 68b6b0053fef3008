using System;
using System.Runtime.CompilerServices;
using Photon.Pun;


namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Phase index shared over Photon; the setter raises OnPhaseChanged only on a real change.
    /// </summary>
    [Serializable]
    public class DataNetworkedPhase : BaseData, IPunSplitSerialize
    {
        public int currentPhase;
        
        public Action<int> OnPhaseChanged;

        /// <summary>
        /// The tick clock time (ms) at which the phase next changes, and at which the next tick
        /// of the phase is due.
        /// </summary>
        [NonSerialized] public int NextPhaseChange;
        [NonSerialized] public int NextTick;

        /// <summary>
        /// How many phase changes a late client is behind, and by how much time (ms).
        /// </summary>
        [NonSerialized] public int PhasesLagged;
        [NonSerialized] public float TimeLag;

        [NonSerialized] private int _lastChangeTime;

        /// <summary>
        /// How many phases the owner cycles through; 0 when not given.
        /// </summary>
        [NonSerialized] public int PhaseCount;

        public DataNetworkedPhase()
        {
        }

        public DataNetworkedPhase(int phaseCount)
        {
            PhaseCount = phaseCount;
        }

        /// <summary>
        /// Seconds on the tick clock since the phase last changed.
        /// </summary>
        public float TimeSinceLastChange => (DeterministicTickRate.ElapsedTimeMilliseconds - _lastChangeTime) / 1000f;

        public int CurrentPhase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentPhase;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Repeated network reads of the same phase raise no event.
                if(currentPhase == value)
                    return;

                currentPhase = value;
                _lastChangeTime = DeterministicTickRate.ElapsedTimeMilliseconds;
                OnPhaseChanged?.Invoke(currentPhase);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            stream.SendNext(CurrentPhase);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            // Goes through the setter so remote clients also fire OnPhaseChanged.
            CurrentPhase = (int)stream.ReceiveNext();
        }
    }
}
