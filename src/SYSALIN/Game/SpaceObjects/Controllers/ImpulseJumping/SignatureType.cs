/*
 * Signature kinds: three sizes, their anomalous versions, then Friendly, Hidden and SupplyDrop.
 */
using System;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    [Serializable]
    public enum SignatureType
    {
        Normal,
        Large,
        Massive,
        NormalAnomalous,
        LargeAnomalous,
        MassiveAnomalous,
        Friendly,
        Hidden,
        SupplyDrop,
    }
}
