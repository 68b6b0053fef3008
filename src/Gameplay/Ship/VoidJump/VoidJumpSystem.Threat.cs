using System;
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using SYSALIN.Game.Missions;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// What the threat panel follows of the jump: its state changes with the ship, the marks
    /// the jump leaves (PostJump after an arrival), when the ship entered the void, and the
    /// encounters of the jump: their spawners and wait durations.
    /// </summary>
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// An encounter's spawner with the texts that present it.
        /// </summary>
        [Serializable]
        public class JumpSpawner
        {
            public LocalizedText header;
            public LocalizedText body;
            public Spawner entitySpawner;
        }

        /// <summary>
        /// The wait of an encounter and the objective shown while it runs.
        /// </summary>
        [Serializable]
        public class SpawnerWaitDuration
        {
            public string objective;
            public WaitDuration waitDurationBeh;
        }

        /// <summary>
        /// A text by its localization key.
        /// </summary>
        [Serializable]
        public class LocalizedText
        {
            public string key;

            public string getLocalizedValue() => LocalizationManager.GetText(key);
        }

        [SerializeField] public List<JumpSpawner> spawners = new List<JumpSpawner>();
        [SerializeField] public List<SpawnerWaitDuration> waitDurationPerSpawners = new List<SpawnerWaitDuration>();
        [SerializeField] public int waveCountMax;

        public int currentSpawner;

        public VoidJumpState.JumpState jumpFlags;

        public double voidJumpCompleteTime;

        public event Action<PlayerControlledShip, VoidJumpState, VoidJumpState> OnJumpStateChanged;

        public event Action<PlayerControlledShip> OnSpawnersSet;

        /// <summary>
        /// Gives the jump its encounters and tells who waits for them.
        /// </summary>
        public void SetSpawners(List<JumpSpawner> jumpSpawners, List<SpawnerWaitDuration> waitDurations)
        {
            spawners = jumpSpawners;
            waitDurationPerSpawners = waitDurations;
            OnSpawnersSet?.Invoke(PlayerShip);
        }

        /// <summary>
        /// Keeps the jump's marks and the time it entered the void, then tells the state change.
        /// </summary>
        public void OnThreatStateChanged(VoidJumpState previousState)
        {
            if (previousState.IsExiting())
                jumpFlags |= VoidJumpState.JumpState.PostJump;
            else if (activeState.IsJumping())
                jumpFlags &= ~VoidJumpState.JumpState.PostJump;
            if (!previousState.IsHyper() && activeState.IsHyper())
                voidJumpCompleteTime = PhotonNetwork.Time;

            OnJumpStateChanged?.Invoke(PlayerShip, activeState, previousState);
        }
    }
}
