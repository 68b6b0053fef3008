using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class ActReinforce
    {
        /// <summary>
        /// The object the reinforcements are brought against.
        /// </summary>
        public OrbitObject Target;

        /// <summary>
        /// Whether a reinforcement is under way.
        /// </summary>
        public bool IsActing => IsReinforcing && !isDoneReinforcing;

        /// <summary>
        /// The distance to Target within which reinforcing happens, and at which the reinforcements
        /// keep from it: the largest reinforce distance.
        /// </summary>
        public float AppliedDistance => MaxReinforceDistance;

        /// <summary>
        /// The object the next reinforcement goes for: Target while it is alive, else none.
        /// </summary>
        public OrbitObject GetNextToApproach()
        {
            return Target != null && !Target.IsDead ? Target : null;
        }
    }
}
