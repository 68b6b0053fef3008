using SYSALIN.Ship;
using ResourceAssets;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Public delegate fields rather than events, so any holder can invoke or overwrite them.
	/// </summary>
	public class CollectionEvents
	{
		public Action<IResourceAssetContainer, GUIDUnion> OnAdded;
		public Action<IResourceAssetContainer, GUIDUnion> OnRemoved;
		/// <summary>
		/// Told of every change of the collection: its kind, the category's GUID when known, and
		/// the item's.
		/// </summary>
		public Action<ResourceAssetCollectionEvents, GUIDUnion?, GUIDUnion?> OnNotification;
		public Action<GUIDUnion> ItemAdded;
		public Action<GUIDUnion> ItemRemoved;

		public void Notification(ResourceAssetCollectionEvents kind, GUIDUnion? category, GUIDUnion? item)
		{
			OnNotification?.Invoke(kind, category, item);
		}
	}

	public partial interface ICategorisedCollection : IResourceAssetCollection
	{
		/// <summary>
		/// Items are keyed by container plus asset; persistant defaults to true.
		/// </summary>
		void AddItem(IResourceAssetContainer container, GUIDUnion asset, bool persistant = true);
		void RemoveItem(IResourceAssetContainer container, GUIDUnion asset);
		bool HasItem(IResourceAssetContainer container, GUIDUnion asset);
		/// <summary>
		/// onlyPersistent filters out items added with persistant set to false.
		/// </summary>
		IReadOnlyList<GUIDUnion> GetItemsInCategory(IResourceAssetContainer container, bool onlyPersistent = false);

		/// <summary>
		/// Every item held, as GetItems gives them.
		/// </summary>
		IReadOnlyList<GUIDUnion> Items => GetItems();

		/// <summary>
		/// Whether the item is held in any category.
		/// </summary>
		bool IsUnlocked(GUIDUnion guid)
		{
			IReadOnlyList<GUIDUnion> items = GetItems();
			return items != null && System.Linq.Enumerable.Contains(items, guid);
		}

		/// <summary>
		/// Adds the item under the container that lists it; false when it is held already or no
		/// loaded container lists it.
		/// </summary>
		bool TryUnlock(GUIDUnion guid)
		{
			if (IsUnlocked(guid))
			{
				return false;
			}

			IResourceAssetContainer container = ResourceAssetContainerBase.FindContainer(guid);
			if (container == null)
			{
				return false;
			}

			AddItem(container, guid);
			return true;
		}

		/// <summary>
		/// Takes the item out of every category.
		/// </summary>
		void Lock(GUIDUnion guid)
		{
			RemoveItem(guid);
		}
	}
}
