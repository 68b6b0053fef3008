using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using Photon.Pun;
using UnityEngine;
using SYSALIN.Network;
using SYSALIN.Game.SpaceObjects;
using Random = UnityEngine.Random;

namespace SYSALIN.Client.Modules
{
    /// <summary>
    /// Picks an enemy swarm and a crew member outside the ship as a target, then rolls whether the
    /// swarm engages.
    /// </summary>
    [System.Serializable]
    public partial class InterceptEVAModule
    {
        [Header("Detection Chance")]
        public float checkFrequency;

        public AnimationCurve distanceChanceCurve;

        public int closeDetectionDistance;

        public int farDetectionDistance;

        public DebugInfo debugInfo;

        public SYSALIN.Game.Player.Player _targetedPlayer = null;

        public ISwarm _interceptingSwarm = null;

        /// <summary>
        /// Starts at float.MaxValue, so no target is acquired until EVAThreatLifted or a roll sets
        /// a real time.
        /// </summary>
        public float _nextTimeToAcquireTarget = float.MaxValue;

        public List<ISwarm> _enemySwarms = new List<ISwarm>();

        public List<SYSALIN.Game.Player.Player> _potentialTargets = new List<SYSALIN.Game.Player.Player>();

        public void RegisterSwarm(ISwarm swarm)
        {
            if (_enemySwarms.Contains(swarm))
                return;

            _enemySwarms.Add(swarm);
        }

        public void UnregisterSwarm(ISwarm swarm)
        {
            _enemySwarms.Remove(swarm);
        }

        public void EVAThreatLifted()
        {
            _targetedPlayer = null;
            _interceptingSwarm = null;
            _nextTimeToAcquireTarget = Time.time + checkFrequency;
        }

        public void TickModule(){
            // The target is cleared on every tick, so it holds only during the tick in which it
            // was acquired.
            _targetedPlayer = null;
            _interceptingSwarm = null;

            if (Time.time > _nextTimeToAcquireTarget)
            {
                _nextTimeToAcquireTarget = Time.time + checkFrequency;

                if (TryAcquireTarget())
                {
                    _interceptingSwarm.InterceptPlayer(_targetedPlayer);
                }
            }
        }

        /// <summary>
        /// Use a dice roll to determine wether or not a player
        /// should be tagged as a distraction to the host.
        /// </summary>
        /// <returns></returns>
        public bool TargetAcquired()
        {
            if (_targetedPlayer == null)
                return false;

            return DiceRollForTarget(_interceptingSwarm, _targetedPlayer);
        }

        /// <summary>
        /// Tries to get a target to intercept. Sets the intercepting swarm and
        /// the targeted EVA member.
        /// </summary>
        /// <returns> True if a target has been obtained. </returns>
        public bool TryAcquireTarget()
        {
            var candidatesSetup = PopulatePotentialEVATargets();

            // Swarms are dropped from the end only while EVA players exist and candidates are
            // still missing; with no EVA players the registered swarms are kept.
            while (!candidatesSetup && _potentialTargets.Count > 0 && _enemySwarms.Count > 0)
            {
                //1. Remove last swarm
                _enemySwarms.RemoveAt(_enemySwarms.Count - 1);

                //2. Re-populate potential targets
                candidatesSetup = PopulatePotentialEVATargets();
            }

            if (candidatesSetup)
            {
                GetCandidateSwarmAndTarget(out var threatSwarm, out var targetEVA);
                _interceptingSwarm = threatSwarm;
                _targetedPlayer = targetEVA;
            }

            //Set the next time to run test if there wasn't enough info to complete it.
            if (!candidatesSetup)
                SetNextTimeToTarget();

            // When no candidate was found the target stays null and this returns false.
            return TargetAcquired();
        }

        /// <summary>
        /// Obtain a list of EVA players to test for threat presence.
        /// </summary>
        /// <returns></returns>
        public bool PopulatePotentialEVATargets()
        {
            _potentialTargets.Clear();

            // Every player in the scene is a candidate; the location check below keeps those at
            // an airlock, escape pod or hangar.
            var allPlayers = UnityEngine.Object.FindObjectsOfType<SYSALIN.Game.Player.Player>();
            bool hasEVATargets = false;
            foreach (var player in allPlayers)
            {
                //For now, create an opportunity for only sub-assemblies locations to spawn swarms.
                if (player.IsOnLocation && (
                    player.Location.LocationType == LocationType.Airlock ||
                    player.Location.LocationType == LocationType.EscapePod ||
                    player.Location.LocationType == LocationType.Hangar))
                {
                    _potentialTargets.Add(player);
                    hasEVATargets = true;
                }
            }
            DevConsole.Log(DebugStatus.Info, $"PopulatePotentialEVATargets -- players has eva? {hasEVATargets} enemy swarm count: {_enemySwarms.Count}");

            // Both an EVA player and a swarm are needed to report candidates.
            return hasEVATargets && _enemySwarms.Count > 0;
        }

        public void GetCandidateSwarmAndTarget(out ISwarm threatSwarm, out SYSALIN.Game.Player.Player targetEVA)
        {
            // Both picks use UnityEngine.Random, so they are not driven by the swarm seed and can
            // differ from client to client.
            threatSwarm = _enemySwarms[Random.Range(0, _enemySwarms.Count)];
            targetEVA = _potentialTargets[Random.Range(0, _potentialTargets.Count)];

            DevConsole.Log(DebugStatus.Info, $"GetCandidateAndSwarm -- swarm: {threatSwarm} target space: {_potentialTargets.Count}. ");
        }

        public bool DiceRollForTarget(ISwarm swarm, SYSALIN.Game.Player.Player player)
        {
            var evaPos = player.VisibleRoot.transform.position;
            var swarmPos = swarm.VisibleRoot.transform.position;

            var distance = Mathf.Max(Vector3.Distance(evaPos, swarmPos), 0);

            var testTime = (float)PhotonNetwork.Time;

            var random = swarm.Seed;

            // Seeding from the swarm seed combined with the server timestamp gives a new roll on
            // each call for that swarm.
            var r = new System.Random(unchecked(random * 31 + PhotonNetwork.ServerTimestamp));

            float diceRoll = (float)r.NextDouble();

            // Distance is mapped to 0..1 across 0 to farDetectionDistance; for example, 50 out of
            // 100 samples the curve at 0.5.
            var clampedDistance = distanceChanceCurve.Evaluate(Mathf.InverseLerp(0, farDetectionDistance, distance));

            var distanceThreat = Mathf.InverseLerp(0, farDetectionDistance, distance);
            var max = Mathf.Clamp01(swarm.ThreatLevel * distanceThreat);
            // The chance logged for debugging also multiplies by the distance fraction, so it can
            // differ from the check returned below.
            var finalThreat = Mathf.Clamp01(clampedDistance * max);

            SetNextTimeToTarget();


            //Debug Info

            debugInfo.SetTestTime(testTime);
            debugInfo.SetSucceeded(diceRoll <= finalThreat);
            debugInfo.SetCandidates(swarm.ToString(), player.ToString());
            debugInfo.SetDiceRoll(diceRoll, finalThreat);

            // Success is when the roll is no greater than curve value times threat level; at curve
            // 0.4 and threat 1.5 the limit is 0.6.
            return diceRoll <= clampedDistance * swarm.ThreatLevel;
        }

        public void SetNextTimeToTarget(){

            _nextTimeToAcquireTarget = Time.time + checkFrequency;
        }

        public bool HasAnySwarmsToEngage(){
            return _enemySwarms.Count > 0;
        }

        public struct DebugInfo
        {
            public float testTime;
            public bool suceeded;
            public bool hasPlayers;
            public bool hasSwarms;
            public string testSwarm;
            public string testPlayer;
            public float chanceNeeded;
            public float diceRolled;

            /// <summary>
            /// Conditional on the Disable symbol, so these setter calls are compiled out unless
            /// that symbol is defined.
            /// </summary>
            [System.Diagnostics.Conditional("Disable")]
            public void SetTestTime(float time)
            {
                testTime = time;
            }

            [System.Diagnostics.Conditional("Disable")]
            public void SetSucceeded(bool succeeded)
            {
                this.suceeded = succeeded;
            }
            
            [System.Diagnostics.Conditional("Disable")]
            public void SetHasEVATarget(bool hasEvaTarget)
            {
                hasPlayers = hasEvaTarget;
            }

            [System.Diagnostics.Conditional("Disable")]
            public void SetHasSwarms(bool hasSwarms)
            {
                this.hasSwarms = hasSwarms;
            }

            [System.Diagnostics.Conditional("Disable")]
            public void SetCandidates(string swarm, string player)
            {
                testSwarm = swarm;
                testPlayer = player;
            }

            [System.Diagnostics.Conditional("Disable")]
            public void SetDiceRoll(float roll, float threshold)
            {
                diceRolled = roll;
                chanceNeeded = threshold;
            }
        }


        /// <summary>
        /// Output Debug Info
        /// </summary>
        /// <param name="stream"></param>
        public void ReadPhotonStream(PhotonStream stream)
        {
            _nextTimeToAcquireTarget = (float)stream.ReceiveNext();
        }

        public void WritePhotonStream(PhotonStream stream)
        {
            stream.SendNext(_nextTimeToAcquireTarget);
        }

        public float SecondsToNextAttempt()
        {
            // Returns float.MaxValue unchanged as a "not scheduled" sentinel; otherwise the value
            // can be negative once the time has passed.
            return _nextTimeToAcquireTarget == float.MaxValue ? _nextTimeToAcquireTarget : _nextTimeToAcquireTarget - Time.time;
        }
    }

}
