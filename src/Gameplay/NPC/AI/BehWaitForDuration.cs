/*
 * Holds the NPC in a stopped state until a countdown ends. SetTimestamps sets the end to the scene
 * timestamp plus waitSeconds, both at Initialize and at each behaviour start, and ending the
 * behaviour zeroes it again. Tick does nothing; completion is decided entirely by comparing the
 * scene time with the stored end.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace Gameplay.NPC.AI {
	
    [Serializable]
    public class BehWaitForDuration : BaseBehaviour {

        [SerializeField]
        public int waitSecondsDefault;
        [SerializeField] 
        public List<SYSALIN.Game.Missions.WaitDuration.DifficultyDurationModifier> sectorDifficultyDurationModifiers;
        [SerializeField] 
        public List<SYSALIN.Game.Missions.WaitDuration.PlayerCountDurationModifier> playerCountDurationModifiers;
        [SerializeField] 
        public List<SYSALIN.Game.Missions.WaitDuration.WaveCountDurationModifier> waveCountDurationModifiers;
        
        /// <summary>
        /// Calculated by modifying the above single wait duration with all of the active modifiers within the scene at the time of spawn.
        /// </summary>
        public int waitSeconds;
        /// <summary>
        /// Zero means no countdown is running.
        /// </summary>
        public int countdownEndTimestamp;
        public bool hasBeenRanOnce = false;
        public ActStop stopAction;
        /// <summary>
        /// Remaining time in scene timestamp units; it becomes negative once the end has passed.
        /// </summary>
        public int TimeLeft {
            get {
                return this.countdownEndTimestamp - World.SceneState.Timestamp;
            }
        }
        public override NPCState State { get { return NPCState.Stop; } }

        public override void Initialize(NpcAI ai) {
            base.Initialize(ai);

            //Since players might respawn and NPCs do not, we can also check for a waiting state here
            SetTimestamps();
        }

        public override void OnBehaviourStart() {
            base.OnBehaviourStart();
            SetTimestamps();
        }

        public override void OnBehaviourEnd() {
            base.OnBehaviourEnd();

            countdownEndTimestamp = 0;
            hasBeenRanOnce = false;
        }

        public override void Tick() {

        }

        public override bool IsCompleted() {
            // For example, with waitSeconds at 0 the behaviour completes on its first check. After
            // OnBehaviourEnd the end timestamp is 0, so it also reports completed until
            // SetTimestamps runs again.
            if (waitSeconds <= 0 || countdownEndTimestamp <= 0) {
                return true;
            }

            // The comparison is strictly greater, so at exactly the end timestamp the wait is
            // still running.
            if (World.SceneState.Timestamp > this.countdownEndTimestamp) {
                return true;
            }

            return false;
        }

        public override bool TryActivateBehaviour(BaseCommand command) {
            return true;
        }

        public void SetTimestamps() {
            countdownEndTimestamp = World.SceneState.Timestamp + waitSeconds;
            hasBeenRanOnce = true;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
            stopAction.WriteData(stream, info);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
            stopAction.ReadData(stream, info);
        }
    }
}
