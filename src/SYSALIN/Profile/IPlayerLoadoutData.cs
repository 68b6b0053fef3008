using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Single-item loadout entries are keyed by container; multi-slot containers hold one entry per
	/// slot index.
	/// </summary>
	public partial interface IPlayerLoadoutData : IResourceAssetCollection
	{
		void SetLoadoutItemForContainer(IUnlockableDataContainer container, GUIDUnion asset);
		IPresentableResourceAsset GetLoadoutItemForContainer(IUnlockableDataContainer container);
		void SetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, GUIDUnion asset, int slot);
		/// <summary>
		/// The slot is a zero-based index into the container's list of GUIDs.
		/// </summary>
		IPresentableResourceAsset GetSlottedLoadoutItemForContainer(IDefaultableMultiSlotContainer container, int slot);
		IReadOnlyDictionary<IUnlockableDataContainer, GUIDUnion> GetAllItemsWithCategories();
		/// <summary>
		/// Each multi-slot container maps to a List, so the list position is the slot number.
		/// </summary>
		IReadOnlyDictionary<IDefaultableMultiSlotContainer, List<GUIDUnion>> GetAllMultiSlotItemsWithCategories();

		/// <summary>
		/// The equipped items themselves; setting it replaces the whole loadout.
		/// </summary>
		/// <summary>
		/// The ids of every equipped item, for saving.
		/// </summary>
		IReadOnlyList<GUIDUnion> ReadLoadout() => GetItems();

		PlayerLoadoutData LoadoutData
		{
			get => this as PlayerLoadoutData;
			set
			{
			}
		}
	}
}
