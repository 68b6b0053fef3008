using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// The asset library: assets registered by file name and functional type name, handed back
    /// to the debug commands that look them up by those names.
    /// </summary>
    public static class AssetLib
    {
        private static readonly Dictionary<string, object> AssetsByName = new Dictionary<string, object>();
        private static readonly Dictionary<string, List<object>> AssetsByType = new Dictionary<string, List<object>>();

        /// <summary>
        /// Registers an asset under its file name and, when given, its functional type name.
        /// </summary>
        public static void Register(string name, object asset, string functionalTypeName = null)
        {
            if (string.IsNullOrEmpty(name) || asset == null)
            {
                return;
            }

            AssetsByName[name] = asset;
            if (!string.IsNullOrEmpty(functionalTypeName))
            {
                if (!AssetsByType.TryGetValue(functionalTypeName, out var list))
                {
                    list = new List<object>();
                    AssetsByType[functionalTypeName] = list;
                }

                if (!list.Contains(asset))
                {
                    list.Add(asset);
                }
            }
        }

        /// <summary>
        /// The asset registered under the name, or null; logs an error for a missing one when
        /// logMissing is set.
        /// </summary>
        public static T InstanceAssetRef<T>(string name, bool logMissing) where T : class
        {
            if (name != null && AssetsByName.TryGetValue(name, out var asset) && asset is T found)
            {
                return found;
            }

            if (logMissing)
            {
                Debug.LogError($"AssetLib: no {typeof(T).Name} named '{name}'");
            }

            return null;
        }

        /// <summary>
        /// Every asset of the functional type; logs an error when none is registered and
        /// logMissing is set, and sorts them when sorted is set.
        /// </summary>
        public static List<T> InstanceAssets<T>(string functionalTypeName, bool logMissing, bool sorted) where T : class
        {
            var result = new List<T>();
            if (functionalTypeName != null && AssetsByType.TryGetValue(functionalTypeName, out var list))
            {
                result.AddRange(list.OfType<T>());
            }

            if (result.Count == 0 && logMissing)
            {
                Debug.LogError($"AssetLib: no {typeof(T).Name} of type '{functionalTypeName}'");
            }

            if (sorted)
            {
                result.Sort(Comparer<T>.Default);
            }

            return result;
        }
    }
}
