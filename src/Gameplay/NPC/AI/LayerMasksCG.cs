using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Layer masks the NPC AI casts against, by layer name.
    /// </summary>
    public static class LayerMasksCG
    {
        public static int OffworldTile => LayerMask.GetMask("OffworldTile");

        public static int Targetable => LayerMask.GetMask("Targetable");
    }
}
