using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to RandomEncounter asset by its id.
    /// </summary>
    [Serializable]
    public class RandomEncounterRef : TypedAssetRef<RandomEncounter>
    {
    }
}
