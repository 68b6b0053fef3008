using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to ShipLoadoutData asset by its id.
    /// </summary>
    [Serializable]
    public partial class ShipLoadoutDataRef : ResourceAssetRef<ShipLoadoutDataContainer, ShipLoadoutData, ShipLoadoutDataDef>
    {
    }
}
