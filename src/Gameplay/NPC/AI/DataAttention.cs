using SYSALIN.Client.Utils;
using Gameplay.Utilities;
using CoreModuleBlueprintRef.NpcAI.Tasks;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class DataAttention : BaseData
    {
        /// <summary>
        /// Scan and attention radii, both modifiable.
        /// </summary>
        public ModifiableFloat PassiveScanRadius;
        public ModifiableFloat AttentionRadius;
    }
}
