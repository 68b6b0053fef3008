using UnityEngine;

namespace ResourceAssets
{
    public partial class ScriptableObjectRef
    {
        /// <summary>The data asset this refers to; null if none.</summary>
        public ScriptableObject Target() => Asset;
    }
}
