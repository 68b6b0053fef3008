using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to a data asset by its id.
    /// </summary>
    [Serializable]
    public class ScriptableObjectRef : TypedAssetRef<ScriptableObject>
    {
        /// <summary>The data asset this refers to; null if none.</summary>
        public ScriptableObject aqquiredObjectReference => Asset;
    }
}
