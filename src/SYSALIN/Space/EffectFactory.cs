/*
 * Spawns effects locally through SpawnSingle: one overload takes a distributor directly, and the
 * generic one first gets the targeted effect from an EffectDef.
 */
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Space
{
    public static partial class EffectFactory
    {
        public static void SpawnEffect(EffectDistributor effect, OrbitObject source, AbstractTargeting targeting)
        {
            //Local Spawn
            SpawnSingle(effect, source, targeting);
        }
        
        public static void SpawnEffect<T>(T effectDef, OrbitObject source, AbstractTargeting targeting) where T : EffectDef
        {
            //Local Spawn
            SpawnSingle(effectDef.GetTargetedEffect(), source, targeting);
            
        }
    }
}
