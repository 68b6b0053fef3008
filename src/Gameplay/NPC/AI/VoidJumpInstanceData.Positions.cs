using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The places of a jump as the impulse jumper reports it: the sector left, the exit, where the
    /// ship was, where it comes out, and its rotation.
    /// </summary>
    public partial class VoidJumpInstanceData
    {
        public string OriginSectorName;
        public Vector3 JumpPointPosition;
        public Vector3 StartPosition;
        public Quaternion Rotation = Quaternion.identity;

        /// <summary>
        /// The impulse jumper of the object jumping; null when it has none.
        /// </summary>
        public SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.NpcImpulseJumper ImpulseJumper =>
            Jumper != null ? Jumper.GetComponent<SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.NpcImpulseJumper>() : null;

        public VoidJumpInstanceData()
        {
        }

        /// <summary>
        /// A jump out of the named sector through the exit at jumpPointPosition, from startPosition,
        /// coming out at enterPosition.
        /// </summary>
        public VoidJumpInstanceData(string originSectorName, Vector3 jumpPointPosition, Vector3 startPosition, Vector3 enterPosition, Quaternion rotation)
        {
            OriginSectorName = originSectorName;
            JumpPointPosition = jumpPointPosition;
            StartPosition = startPosition;
            SectorEnterPosition = enterPosition;
            Rotation = rotation;
        }

        /// <summary>
        /// A jump within the named sector from startPosition to the exit at enterPosition.
        /// </summary>
        public VoidJumpInstanceData(string originSectorName, Vector3 startPosition, Vector3 enterPosition, Quaternion rotation)
        {
            OriginSectorName = originSectorName;
            StartPosition = startPosition;
            JumpPointPosition = enterPosition;
            SectorEnterPosition = enterPosition;
            Rotation = rotation;
        }
    }
}
