/*
 * Pairs an orbit object chosen with a picker with an intensity value.
 */
using ResourceAssets;
using System;

namespace Gameplay.NPC.AI
{
    [Serializable]
    public class SpawnerUnitDef
    {
        [CloneStarObjectPicker]
        public CloneStarObjectRef OrbitObjectRef;
        
        public int Intensity;
    }
}
