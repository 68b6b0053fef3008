using System.Collections.Generic;
using Gameplay.NPC.AI;

namespace Gameplay.Defects
{
    /// <summary>
    /// The NPC turrets registered on the platform, one behaviour per AI controller.
    /// </summary>
    public partial class SpacePlatformDefectDamageController
    {
        public readonly Dictionary<NpcAI, LayerNPCBehavior> turretControllers = new Dictionary<NpcAI, LayerNPCBehavior>();
    }
}
