using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ResourceAssets
{
    [Serializable]
    public class ScriptableObjectDef : ResourceAssetDef<ScriptableObject>,
        IComparable<ScriptableObjectDef>
    {
        /// <summary>
        /// All defs compare as equal (null sorts first): no ordering between definitions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(ScriptableObjectDef other)
        {
            if (ReferenceEquals(other, null))
                return 1;
            return 0;
        }
    }
}
