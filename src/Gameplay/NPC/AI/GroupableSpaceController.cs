using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A space object that can be spawned as part of a group.
    /// </summary>
    public class GroupableSpaceController : OrbitObject
    {
    }

    /// <summary>
    /// A groupable space object held to its group by a rope.
    /// </summary>
    public class RopeGroupableSpaceController : OrbitObject
    {
    }
}
