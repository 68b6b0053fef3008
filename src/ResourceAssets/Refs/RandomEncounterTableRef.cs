using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to RandomEncounterTable asset by its id.
    /// </summary>
    [Serializable]
    public class RandomEncounterTableRef : TypedAssetRef<RandomEncounterTable>
    {
    }
}
