using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class ActAttack
    {
        /// <summary>
        /// Takes the object as the target when it is a live one; tells whether it did.
        /// </summary>
        public bool TrySetTarget(OrbitObject target)
        {
            if (target == null || target.IsDestroyed)
            {
                return false;
            }
            Target = target;
            return true;
        }
    }
}
