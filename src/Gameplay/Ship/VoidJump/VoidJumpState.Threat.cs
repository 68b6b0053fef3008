using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// A jump state as the threat panel reads it: where the ship stands for the network (from the
    /// state's kind), and, through its system, the jump's state changes, its marks, the
    /// encounters' spawners and wait durations, the survivor waves and the tunnel's stability.
    /// </summary>
    public abstract partial class VoidJumpState
    {
        /// <summary>
        /// No jump: normal; the drive engaging: waiting for the jump's conditions; in the void:
        /// in the void, or fighting survivor waves on a survivor run; arriving: in the sector;
        /// relocating or loading the sector: traversing the stars.
        /// </summary>
        public NetworkState getNetworkState
        {
            get
            {
                switch (StateKind)
                {
                    case VoidJumpStateKind.Engaging:
                        return NetworkState.WaitForJumpConditions;
                    case VoidJumpStateKind.Void:
                    case VoidJumpStateKind.Autopilot:
                    case VoidJumpStateKind.Approaching:
                    case VoidJumpStateKind.ExitHold:
                        return SurvivorQuestManager.Instance != null ? NetworkState.SurvivorWaves : NetworkState.InVoid;
                    case VoidJumpStateKind.Arriving:
                        return NetworkState.Sector;
                    case VoidJumpStateKind.Relocating:
                    case VoidJumpStateKind.FetchSectorState:
                        return NetworkState.TraverseStars;
                    default:
                        return NetworkState.Normal;
                }
            }
        }

        /// <summary>
        /// Raised with the ship, the new state and the state left after each change of the
        /// system's state.
        /// </summary>
        public event Action<PlayerControlledShip, VoidJumpState, VoidJumpState> evtOnStateChanged
        {
            add => voidJumpSystem.OnJumpStateChanged += value;
            remove => voidJumpSystem.OnJumpStateChanged -= value;
        }

        /// <summary>
        /// This client runs the jump (the master client).
        /// </summary>
        public bool getIsServer => voidJumpSystem.Master.IsMasterClient;

        public JumpState getJumpState => voidJumpSystem.jumpFlags;

        /// <summary>
        /// The jump's encounters are set: the system has its spawners.
        /// </summary>
        public bool isSet => voidJumpSystem.spawners.Count > 0;

        /// <summary>
        /// Raised with the ship when the system's spawners are set.
        /// </summary>
        public event Action<PlayerControlledShip> evtOnIsSetChanged
        {
            add => voidJumpSystem.OnSpawnersSet += value;
            remove => voidJumpSystem.OnSpawnersSet -= value;
        }

        public int getCurrentSpawner => voidJumpSystem.currentSpawner;

        public void SetCurrentSpawner(int index)
        {
            voidJumpSystem.currentSpawner = index;
        }

        public List<VoidJumpSystem.JumpSpawner> getSpawners => voidJumpSystem.spawners;

        public List<VoidJumpSystem.SpawnerWaitDuration> getWaitDurationPerSpawners => voidJumpSystem.waitDurationPerSpawners;

        /// <summary>
        /// The survivor run's wave; 0 with no survivor run.
        /// </summary>
        public int getWaveCount => SurvivorQuestManager.Instance != null ? SurvivorQuestManager.Instance.waveCount : 0;

        public int getWaveCountMax => voidJumpSystem.waveCountMax;

        /// <summary>
        /// Raised with the wave when the survivor run's wave changes.
        /// </summary>
        public event Action<int> evtOnWaveCountIncremented
        {
            add
            {
                if (SurvivorQuestManager.Instance != null)
                    SurvivorQuestManager.Instance.OnWaveChanged += value;
            }
            remove
            {
                if (SurvivorQuestManager.Instance != null)
                    SurvivorQuestManager.Instance.OnWaveChanged -= value;
            }
        }

        /// <summary>
        /// 1 while the tunnel is stable, 0 while it is unstable or interdicted.
        /// </summary>
        public int getCurrentStabilityState => voidJumpSystem.activeState is VoidJumpTravellingUnstable or VoidJumpInterdiction ? 0 : 1;

        /// <summary>
        /// The server time (seconds) the ship last entered the void.
        /// </summary>
        public double getVoidJumpCompleteTime => voidJumpSystem.voidJumpCompleteTime;
    }
}
