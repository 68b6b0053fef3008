/*
 * Carries everything needed to bring NPCs into play on another NPC's behalf, as one serializable
 * bundle. NpcData only stores these values and checks none of them.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// What NPCs hand each other when one brings others into play.
    /// </summary>
    public static class NpcInteraction
    {
        /// <summary>
        /// The data of NPCs called in: the ability that calls them, what is spawned and where, who
        /// owns them, how they arrive and whom they go after.
        /// </summary>
        [Serializable]
        public class NpcData
        {
            /// <summary>
            /// Kept as a plain object, so code that reads it must cast it to the activatable type
            /// it expects.
            /// </summary>
            public object Activatable;
            public SpawnSetup.Spawn[] Spawns;
            public Vector3 Position;
            /// <summary>
            /// A default Quaternion is all zeros, not the identity rotation, so data built with the
            /// empty constructor needs Rotation set before use.
            /// </summary>
            public Quaternion Rotation;
            public Vector3 Velocity;
            public GUIDUnion OwnerGuid;
            public bool ArrivePassive;
            public float DisableCollisionDuration;
            public int DisableCollisionCounter;
            public bool IsPirate;
            public bool IsFriendly;
            public bool SummonsGetDestroyedWhenOwnerDestroyed;
            /// <summary>
            /// Stored as given; no unit or range is enforced here.
            /// </summary>
            public float DelayBetweenSpawnsDeaths;
            public List<OrbitObject> DesiredTargets;
            public OrbitObject LeadTarget;

            /// <summary>
            /// Leaves every field at its default: nulls, zero vectors, false and 0.
            /// </summary>
            public NpcData()
            {
            }

            public NpcData(object activatable, SpawnSetup.Spawn[] spawns, Vector3 position, Quaternion rotation, Vector3 velocity,
                GUIDUnion ownerGuid, bool arrivePassive, float disableCollisionDuration, int disableCollisionCounter, bool isPirate,
                bool isFriendly, bool summonsGetDestroyedWhenOwnerDestroyed, float delayBetweenSpawnsDeaths,
                List<OrbitObject> desiredTargets, OrbitObject leadTarget)
            {
                Activatable = activatable;
                // The array here and the target list below are stored by reference, not copied, so
                // later changes the caller makes to them show through.
                Spawns = spawns;
                Position = position;
                Rotation = rotation;
                Velocity = velocity;
                OwnerGuid = ownerGuid;
                ArrivePassive = arrivePassive;
                DisableCollisionDuration = disableCollisionDuration;
                DisableCollisionCounter = disableCollisionCounter;
                IsPirate = isPirate;
                IsFriendly = isFriendly;
                SummonsGetDestroyedWhenOwnerDestroyed = summonsGetDestroyedWhenOwnerDestroyed;
                DelayBetweenSpawnsDeaths = delayBetweenSpawnsDeaths;
                DesiredTargets = desiredTargets;
                LeadTarget = leadTarget;
            }
        }
    }
}
