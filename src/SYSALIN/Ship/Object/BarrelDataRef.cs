using Gameplay.CompositeWeapons;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to a weapon barrel asset by its id.
    /// </summary>
    [System.Serializable]
    public class BarrelDataRef : ResourceAssetRef
    {
        public BarrelDataRef()
        {
        }

        public BarrelDataRef(WeaponBarrelBase barrel) : base(barrel.ContainerGuid)
        {
        }
    }
}
