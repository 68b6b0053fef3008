using System.Collections.Generic;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The root of a spawned group: it holds the controllers linked to it.
    /// </summary>
    public class StructureController : OrbitObject
    {
        public List<OrbitObject> linkedControllers = new List<OrbitObject>();
    }
}
