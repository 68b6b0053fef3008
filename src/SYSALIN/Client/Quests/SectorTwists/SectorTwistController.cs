using System;
using ResourceAssets;
using SYSALIN.Client.Quests.SectorTwists;
using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// Spawns sector twists from their definitions.
    /// </summary>
    public static class SectorTwistController
    {
        /// <summary>
        /// Instantiates the twist the definition holds and hands it to onSpawned; returns it, or
        /// null when the definition holds no twist.
        /// </summary>
        public static SectorTwist Spawn(MonoBehaviourDef twistAsset, Action<SectorTwist> onSpawned)
        {
            var prefab = twistAsset?.GetAsset();
            if (prefab == null)
            {
                Debug.LogError("SectorTwistController: the definition holds no twist");
                return null;
            }

            var instance = UnityEngine.Object.Instantiate(prefab);
            var twist = instance != null ? instance.GetComponent<SectorTwist>() : null;
            if (twist == null)
            {
                Debug.LogError($"SectorTwistController: {prefab.name} is not a sector twist");
                return null;
            }

            onSpawned?.Invoke(twist);
            return twist;
        }
    }
}
