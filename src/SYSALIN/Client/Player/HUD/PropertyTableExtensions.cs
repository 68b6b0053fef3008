using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using ResourceAssets;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// Reading and merging the property tables the player's customisation travels in.
    /// </summary>
    public static class PropertyTableExtensions
    {
        /// <summary>
        /// The value under the key; default when the key is null or absent.
        /// </summary>
        public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return key != null && dictionary.TryGetValue(key, out TValue value) ? value : default;
        }

        /// <summary>
        /// The entries whose key is a TKey and whose value is, or converts to, a TValue; the two
        /// arguments only name the types.
        /// </summary>
        public static Dictionary<TKey, TValue> ConvertToDictionaryType<TKey, TValue>(this Hashtable table, TKey keyType, TValue valueType)
        {
            var result = new Dictionary<TKey, TValue>();
            foreach (var key in table.Keys)
            {
                if (!(key is TKey typedKey))
                {
                    continue;
                }

                object value = table[key];
                if (value is TValue typedValue)
                {
                    result[typedKey] = typedValue;
                }
                else if (typeof(TValue) == typeof(Guid) && value != null && Guid.TryParse(value.ToString(), out Guid guid))
                {
                    result[typedKey] = (TValue)(object)guid;
                }
            }

            return result;
        }

        /// <summary>
        /// Copies every entry of the source over the target's, each id read as a GUIDUnion.
        /// </summary>
        public static void Merge(this IDictionary<string, GUIDUnion> target, IDictionary<string, Guid> source)
        {
            foreach (var entry in source)
            {
                target[entry.Key] = new GUIDUnion(entry.Value.ToString());
            }
        }
    }
}
