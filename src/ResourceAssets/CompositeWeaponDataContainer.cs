/*
 * Stores composite weapon data as purchasable, unlockable assets with context info, looked up by
 * GUID. Defs sort by the weapon's friendly name. WeaponCoreRef is a typed reference into the
 * weapon core container that exposes the core's element name.
 */
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/CompositeWeaponDataContainer", fileName = "CompositeWeaponDataContainer")]
    public class CompositeWeaponDataContainer : PurchasableResourceAssetContainer<CompositeWeaponDataContainer, CompositeWeaponData, CompositeWeaponDataDef>, IUnlockableDataContainer, IContextInfoDataContainer
    {
        [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;

        public IUnlockableDataContainer.EUnlockCategory Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => category;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid) => Get(guid).ContextInfo;
    }

    [System.Serializable]
    public class CompositeWeaponDataDef : PurchasableResourceAssetDef<CompositeWeaponData>, System.IComparable<CompositeWeaponDataDef>
    {
        [SerializeField] public ContextInfo contextInfo;
        /// <summary>
        /// Overrides the base property with the serialized field; GetContext reads it through
        /// Get(guid).
        /// </summary>
        public override IResourceAssetContextInfo ContextInfo => contextInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(CompositeWeaponDataDef other)
        {
            // Uses string.CompareTo, which compares by current culture rather than ordinally. A
            // null friendlyName on this side throws.
            return resource.friendlyName.CompareTo(other.resource.friendlyName);
        }
    }
    [System.Serializable]
    public class WeaponCoreRef : ResourceAssetRef<WeaponCoreContainer, CompositeWeaponModule, WeaponCoreDef>
    {
        /// <summary>
        /// Reads the element name straight from the referenced core module.
        /// </summary>
        public string ElementName => resource.elementName;
    }
}
