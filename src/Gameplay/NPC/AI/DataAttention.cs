/*
 * Holds the modifiable radii for passive scanning and for attention.
 */
using SYSALIN.Client.Utils;
using Gameplay.Utilities;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public partial class DataAttention : BaseData
    {
        public ModifiableFloat PassiveScanRadius;
        public ModifiableFloat AttentionRadius;
    }
}
