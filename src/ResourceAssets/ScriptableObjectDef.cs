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
        /// Always 1: no ordering between definitions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(ScriptableObjectDef other)
        {
            return 1;
        }
    }
}
