using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ShipLoadoutData asset by its id.
    /// </summary>
    [Serializable]
    public class ShipLoadoutDataRef : ResourceAssetRef<ShipLoadoutDataContainer, ShipLoadoutData, ShipLoadoutDataDef>
    {
    }
}
