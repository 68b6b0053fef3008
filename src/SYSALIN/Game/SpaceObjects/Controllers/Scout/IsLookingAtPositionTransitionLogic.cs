using SYSALIN.Space.SpaceObjects;
using SYSALIN.Utils.SimpleFsm;
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// A node used to represent a transition a scout's visuals linking two points together.
    /// </summary>
    public class IsLookingAtPositionTransitionLogic : AbstractTransitionLogic
    {
        /// <summary>
        /// The position the scout is currently looking at.
        /// </summary>
        public readonly Func<Vector3> position;
        
        /// <summary>
        /// The space ship this scout is controlling.
        /// </summary>
        public readonly ISpaceCraft   thisSpaceCraft;

        public IsLookingAtPositionTransitionLogic(ISpaceCraft thisSpaceCraft, Func<Vector3> position)
        {
            this.thisSpaceCraft = thisSpaceCraft;
            this.position = position;
        }

        public IsLookingAtPositionTransitionLogic(ScoutController scoutController, Func<Vector3> position)
            : this(scoutController.ThisShip, position)
        {
        }

        /// <summary>
        /// Checks if this scout is looking at its currently focused point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool EvaluateCondition()
        {
            var servicePoint      = thisSpaceCraft.Position;
            var lookDirection     = (position() - servicePoint).normalized;
            var dotVector         = Vector3.Dot(lookDirection, thisSpaceCraft.Transform.forward);
            // Only about 0.8 degrees of error counts as looking at the position.
            return dotVector > 0.9999f;
        }
    }
}
