using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to PlayerShip asset by its id.
    /// </summary>
    [Serializable]
    public class PlayerShipRef : TypedAssetRef<PlayerShip>
    {
    }
}
