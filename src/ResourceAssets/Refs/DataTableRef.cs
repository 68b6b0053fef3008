using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to DataTable asset by its id.
    /// </summary>
    [Serializable]
    public class DataTableRef : TypedAssetRef<UnityEngine.ScriptableObject>
    {
    }
}
