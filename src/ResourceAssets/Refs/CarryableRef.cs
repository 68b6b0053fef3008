using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to Carryable asset by its id.
    /// </summary>
    [Serializable]
    public class CarryableRef : ResourceAssetRef<CarryableContainer, SYSALIN.Objects.CarryableObject, CarryableDef>
    {
    }
}
