using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class ActAttack
    {
        /// <summary>
        /// Fires at the given target for one tick; false once it is out of range or gone.
        /// </summary>
        public bool ExecuteBehaviour(OrbitObject target)
        {
            Target = target;
            Tick();
            return !IsDone();
        }
    }
}
