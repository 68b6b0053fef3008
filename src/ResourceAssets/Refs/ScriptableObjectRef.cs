using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to a data asset by its id.
    /// </summary>
    [Serializable]
    public partial class ScriptableObjectRef : TypedAssetRef<ScriptableObject>
    {
        /// <summary>The data asset this refers to; null if none.</summary>
        public ScriptableObject aqquiredObjectReference => Asset;

        /// <summary>The data asset this refers to, loaded at once; null if none.</summary>
        public ScriptableObject LoadAssetBlocking() => Asset;

        /// <summary>A reference to the asset whose id is written in the text.</summary>
        public static ScriptableObjectRef GetReferenceImmediate(string guidText)
        {
            return new ScriptableObjectRef { GUID = GUIDUnion.Parse(guidText) };
        }
    }
}
