using System.Collections.Generic;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using UnityEngine;

namespace SYSALIN.Client.Quests
{
    /// <summary>
    /// Runtime instances made from the logic assets: a mission from its data, a classifier from
    /// its data, or a copy of the asset itself.
    /// </summary>
    public static class ScriptableObjectInstanceExtensions
    {
        private static readonly Dictionary<(string, ScriptableObject), ScriptableObject> s_instances =
            new Dictionary<(string, ScriptableObject), ScriptableObject>();

        /// <summary>
        /// A new instance of T made from the asset: a Mission from MissionData, a Classifier from
        /// ClassifierData, else a copy of the asset when it is a T; null otherwise.
        /// </summary>
        public static T CreateScriptableObjectInstance<T>(this ScriptableObject asset) where T : class
        {
            if (asset == null)
            {
                return null;
            }
            if (asset is MissionData missionData && typeof(T) == typeof(Mission))
            {
                return new Mission(missionData) as T;
            }
            if (asset is ClassifierData classifierData && typeof(T) == typeof(Classifier))
            {
                return new Classifier(classifierData, null) as T;
            }
            return asset is T ? UnityEngine.Object.Instantiate(asset) as T : null;
        }

        /// <summary>
        /// The runtime copy of the asset within the content path, made on first use and handed
        /// back after; false for no asset.
        /// </summary>
        public static bool TryGetOrCreateScriptableObjectInstance<T>(this T asset, out T instance, string contentPath = null)
            where T : ScriptableObject
        {
            instance = null;
            if (asset == null)
            {
                return false;
            }

            var key = (contentPath ?? string.Empty, (ScriptableObject)asset);
            if (!s_instances.TryGetValue(key, out var cached) || cached == null)
            {
                cached = UnityEngine.Object.Instantiate(asset);
                s_instances[key] = cached;
            }

            instance = cached as T;
            return instance != null;
        }
    }
}
