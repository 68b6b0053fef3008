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

		public void Notification(ResourceAssetCollectionEvents kind, GUIDUnion? category, GUIDUnion? item)
		{
			OnNotification?.Invoke(kind, category, item);
		}
	}

	public interface ICategorisedCollection : IResourceAssetCollection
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
	}
}
