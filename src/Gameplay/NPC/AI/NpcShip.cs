using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The ship an NPC flies, as its behaviours see it: the AI that drives it and the bridge to
    /// its castable modules.
    /// </summary>
    public partial class NpcShip : MonoBehaviour
    {
        public NpcAI npcAI;

        private ModuleBridge moduleBridge;

        /// <summary>
        /// The ship's castable modules, collected from its hierarchy the first time they are asked for.
        /// </summary>
        public ModuleBridge ModuleBridge
        {
            get
            {
                if (moduleBridge == null)
                {
                    moduleBridge = new ModuleBridge();
                    moduleBridge.Collect(transform);
                }
                return moduleBridge;
            }
        }
    }
}
