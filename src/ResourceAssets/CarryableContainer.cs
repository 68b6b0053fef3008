/*
 * Holds purchasable carryable objects as an unlockable container. It exposes a serialized unlock
 * category and a designated weapon build box.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Objects;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(menuName = "CG/Containers/CarryableContainer", fileName = "CarryableContainer")]
    public partial class CarryableContainer : PurchasableResourceAssetContainer<CarryableContainer, CarryableObject, CarryableDef>, IUnlockableDataContainer
    {
        [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;

        [SerializeField] public CarryableObject weaponBuildBox;
    

        public IUnlockableDataContainer.EUnlockCategory Category
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => category;
        }
        /// <summary>
        /// Hands out a CarryableDef rather than the serialized CarryableObject; the lookup is left
        /// to GetWeaponBuildBox.
        /// </summary>
        public CarryableDef WeaponBuildBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetWeaponBuildBox();
        }
    }
}
