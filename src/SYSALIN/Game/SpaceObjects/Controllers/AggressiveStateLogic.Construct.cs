/*
 * Builds the aggressive behaviour with its movement, target selection, and escape and approach
 * limits.
 */
using SYSALIN.Utils.SimpleFsm;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class AggressiveStateLogic
    {
        /// <summary>
        /// Keeps the escape and approach settings; the sub-states are added by SetupFsm.
        /// </summary>
        public AggressiveStateLogic(NpcShipMover shipMover, TargetSelector targetSelector, float escapeDistance, float minEscapeAngle, float maxEscapeAngle, float minDistanceToTarget)
        {
            this.shipMover = shipMover;
            this.targetSelector = targetSelector;
            this.escapeDistance = escapeDistance;
            this.minEscapeAngle = minEscapeAngle;
            this.maxEscapeAngle = maxEscapeAngle;
            this.minDistanceToTarget = minDistanceToTarget;
            // Only the named FSM is created here. The settings are stored as given, with no range
            // checks on the angles or distances.
            _aggressiveFsm = new SimpleFsm("Aggressive FSM");
        }
    }
}
