using SYSALIN.Utils.SimpleFsm;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// An NPC arriving in the system; it passes on as soon as its transitions allow.
    /// </summary>
    public class NpcEnterSystemState : State
    {
        public NpcEnterSystemState() : base("Enter System", null, null)
        {
        }
    }
}
