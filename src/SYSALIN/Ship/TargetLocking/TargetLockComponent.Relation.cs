using SYSALIN.Space;

namespace SYSALIN.Ship.TargetLocking
{
    public partial class TargetLockComponent
    {
        /// <summary>
        /// How the focused lock's target stands towards this ship: hostile when the ship treats
        /// it as hostile, neutral without a target or when it belongs to another faction, else
        /// friendly.
        /// </summary>
        public TargetRelation TargetRelation
        {
            get
            {
                var target = TargetLocks != null && _currentFocusedIndex >= 0 && _currentFocusedIndex < TargetLocks.Length
                    ? TargetLocks[_currentFocusedIndex]?.TargetObject
                    : null;
                var ship = GetComponentInParent<SpaceCraft>();
                if (target == null || ship == null) return new TargetRelation(RelationType.Neutral);
                if (ship.IsHostile(target)) return new TargetRelation(RelationType.Hostile);
                return new TargetRelation(ship.IsObjectFromDifferentFaction(target) ? RelationType.Neutral : RelationType.Friendly);
            }
        }
    }
}
