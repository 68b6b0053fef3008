using SYSALIN.Utils.SimpleFsm;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// An NPC waiting for what to do next, at the given command priority.
    /// </summary>
    public class NpcIdleState : State
    {
        public readonly int priority;

        public NpcIdleState(int priority) : base("Idle", null, null)
        {
            this.priority = priority;
        }
    }
}
