/*
 * Holds the state of one void jump: the jump data, the origin and target sectors, the jumper, the
 * current jump state, and the point of entry into the sector, given both as a position and as a
 * transform.
 */
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class VoidJumpInstanceData
    {
        public DataVoidJump JumpInfo;
        public GameSessionSector OriginSector;
        public GameSessionSector TargetSector;
        public OrbitObject Jumper;
        public StateType JumpState;
        public Vector3 SectorEnterPosition;
        public Transform SectorEnterPointTransform;

        /// <summary>
        /// The object the jump is about: the one jumping.
        /// </summary>
        public OrbitObject FocusedOrbitObject => Jumper;
    }
}
