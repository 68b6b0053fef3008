using System;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The jump as the NPC lines it up: the AI it belongs to, the direction it aims along, and
    /// the charge and jump speeds its durations give.
    /// </summary>
    public partial class DataVoidJump
    {
        [NonSerialized]
        public NpcAI AI;

        /// <summary>
        /// The direction the jump is aimed along; zero until a path has been worked out.
        /// </summary>
        [NonSerialized]
        public Vector3 AimedDirection;

        /// <summary>
        /// How much of the charge happens per second: all of it over ChargeDuration seconds.
        /// </summary>
        public float ChargeSpeed => ChargeDuration > 0f ? 1f / ChargeDuration : float.PositiveInfinity;

        /// <summary>
        /// How much of the jump happens per second: all of it over JumpDuration seconds.
        /// </summary>
        public float JumpSpeed => JumpDuration > 0f ? 1f / JumpDuration : float.PositiveInfinity;

        public void Initialize(NpcAI ai)
        {
            AI = ai;
        }

        /// <summary>
        /// Aims the jump along the direction; fails for a zero direction, which gives nothing to
        /// aim along.
        /// </summary>
        public StateBehaviourRunStatus CalculatePath(Vector3 direction)
        {
            if (direction == Vector3.zero)
            {
                return StateBehaviourRunStatus.Failure;
            }
            AimedDirection = direction.normalized;
            return StateBehaviourRunStatus.Success;
        }

        public void Reset()
        {
            AimedDirection = Vector3.zero;
        }

        /// <summary>
        /// Sends the aimed direction; ReadData reads it back in the same order.
        /// </summary>
        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            stream.SendNext(AimedDirection);
        }

        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            AimedDirection = (Vector3)stream.ReceiveNext();
        }
    }
}
