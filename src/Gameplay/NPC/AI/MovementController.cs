/*
 * Base for NPC movement controllers that move a transform on a fixed tick. Each Tick integrates
 * Velocity and AngularVelocity over the deterministic delta time. Only every UPDATE_INTERVAL-th
 * tick does it ask the subclass's UpdateVelocity to recompute them from the ActiveInstruction
 * given through SetInstruction. The Photon read and write hooks are empty here, for subclasses to
 * override.
 */
using UnityEngine;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Game.SpaceObjects.Controllers;
using Unity.Mathematics;
namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public abstract partial class MovementController : IPunSplitSerialize
    {

        /// <summary>
        /// World units per second, added to Position on every tick.
        /// </summary>
        [System.NonSerialized]
        public Vector3 Velocity;
        /// <summary>
        /// Euler degrees per second, applied on the right of the rotation, so about local axes.
        /// </summary>
        [System.NonSerialized]
        public Vector3 AngularVelocity;
        public Transform Transform;
        public FlightInstruction ActiveInstruction;
        public NpcAI AI;
        [SerializeField]
        public NpcSteerer Steerer;

        public const float POSITION_CORRECTION_SPEED = 8;
        public const float ROTATION_CORRECTION_SPEED = 20;
        public const float RESET_POSITION_DISTANCE = 50;
        public const float RESET_POSITION_SPEED_MULT = 0.5f;
        public const float RESET_ROTATION_ANGLE = 30f;
        public const int UPDATE_INTERVAL = 4;

        public int currentUpdateNr = 0;
        public Vector3 positionOffset;
        public Quaternion rotationOffset;
        public bool initialPositionSet = false; 

        public Quaternion Rotation { get { return Transform.rotation; } set { Transform.rotation = value; } }
        public Vector3 Position { get { return Transform.position; } set { Transform.position = value; } }

        /// <summary>
        /// The way the NPC faces.
        /// </summary>
        public Vector3 Forward => Rotation * Vector3.forward;

        public void Validate()
        {

        }

        public virtual void RegisterStats(NpcAI npcAI)
        {

        }

        public virtual void RecalculateToTargetVelocity(Vector3 nearTarget, Vector3 farTarget)
        {

        }

        /// <summary>
        /// Unpacks a near/far tuple into RecalculateToTargetVelocity, which does nothing in this
        /// base class.
        /// </summary>
        public void RecalculateVelocity((Vector3 nearTarget, Vector3 farTarget) directionData) => RecalculateToTargetVelocity(directionData.nearTarget, directionData.farTarget);

        public void SetInstruction(FlightInstruction instruction)
        {
            ActiveInstruction = instruction;
        }

        public abstract void UpdateVelocity();

        /// <summary>
        /// With UPDATE_INTERVAL 4 the counter runs 1, 2, 3, 4. At 4 it resets to 0 and
        /// UpdateVelocity runs, so velocities are recomputed on every fourth tick and held in
        /// between.
        /// </summary>
        public virtual void Tick()
        {
            currentUpdateNr++;

            if (currentUpdateNr >= UPDATE_INTERVAL)
            {
                currentUpdateNr = 0;

                UpdateVelocity();

            }

            // Integration runs every tick, including the three that skip the recompute.
            Position += Velocity * DeterministicTickRate.DeltaTime;
            Rotation = Rotation * Quaternion.Euler(AngularVelocity * DeterministicTickRate.DeltaTime);
        }
        public virtual void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
        }
        public virtual void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
