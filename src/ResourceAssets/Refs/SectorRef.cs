using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to Sector asset by its id.
    /// </summary>
    [Serializable]
    public class SectorRef : TypedAssetRef<Code.Gameplay.Sector>
    {
    }
}
