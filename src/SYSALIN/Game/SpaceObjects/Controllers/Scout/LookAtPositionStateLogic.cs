using SYSALIN.Space.SpaceObjects;
using SYSALIN.Space.Utils;
using UnityEngine;
using SYSALIN.Utils.SimpleFsm;
using System;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// Represents a state that forces an object to focus on the player.
    /// </summary>
    public class LookAtPositionStateLogic : AbstractStateLogic
    {
        /// <summary>
        /// The current position this scout should look at.
        /// </summary>
        public readonly Func<Vector3> positionToLookAt;
        
        /// <summary>
        /// The current scout controller.
        /// </summary>
        public readonly ScoutController scoutController;

        public LookAtPositionStateLogic(ScoutController scoutController, Func<Vector3> positionToLookAt)
        {
            this.scoutController = scoutController;
            this.positionToLookAt = positionToLookAt;
        }

        /// <summary>
        /// When this state enters, directly jumps to the position this scout is currently supposed to be looking at.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicEnter()
        {
            // Snaps straight to the target on entry, then stops the per-frame rotation.
            scoutController.ShipMover.LookAt(positionToLookAt());
            scoutController.ShipMover.StopCoroutine(nameof(NpcShipMover.RotatePerFrame));
        }

        /// <summary>
        /// Whenever this state is updated, looks at the current position that this scout should focus on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicUpdate()
        {
            // Each tick looks at a projected point using the hull forward and 75.
            scoutController.ShipMover.LookAt(SpaceCraftUtil.GetProjectedLookPosition(scoutController.transform.position,
                positionToLookAt(), 
                scoutController.ThisShip.SpaceCraft.Hull.Forward, 75));
        }
    }
}
