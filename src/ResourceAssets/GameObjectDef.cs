/*
 * Sorts GameObject defs by object name.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;


namespace ResourceAssets
{
    [System.Serializable]
    public class GameObjectDef : ResourceAssetDef<GameObject>, IComparable<GameObjectDef>
    {
        #region IComparable

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(GameObjectDef other)
        {
            // An ordinal compare goes by character code, so "Zeta" sorts before "alpha". Both
            // resources must be non-null.
            return String.Compare(resource.name, other.resource.name, StringComparison.Ordinal);
        }

        #endregion
    }
}
