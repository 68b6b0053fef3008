/*
 * Base for containers whose defs can be bought; it adds a lookup of a def by its display name.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ResourceAssets
{
    public abstract class PurchasableResourceAssetContainer<U, T, V> : ResourceAssetContainer<U, T, V>, ICraftableDataContainer
        where U : ResourceAssetContainerBase
        where T : Object
        where V : PurchasableResourceAssetDef<T>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public V GetAssetByName(string displayName)
        {
            for (int i = 0; i < Assets.Length; i++)
            {
                // Entries without an asset are logged and skipped, so they never match a name.
                if (Assets[i].Asset == null)
                {
                    Debug.LogError("Overload " + Assets[i].Asset + " is null");
                    continue;
                }

                // String equality here is exact and case-sensitive; the first matching def is
                // returned, or null if none matches.
                if (Assets[i].DisplayName == displayName)
                {
                    return Assets[i];
                }
            }

            return null;
        }
    }
}
