/*
 * Wraps the next item-collection layer. Queries are forwarded unchanged, while adds and removes go
 * to that layer first and then upload the collection through CloudProfileWriter. Only the Events
 * property tolerates a missing successor.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using ResourceAssets;
using Utilities;
using System.Runtime.CompilerServices;

namespace SYSALIN.Cloud {
	/// <summary>
	/// Provides functionality to sync player item collection with cloud data.
	/// </summary>
	public class CloudPlayerItemCollectionSync : ChainOfResponsibility<SYSALIN.Profile.ICategorisedCollection>, SYSALIN.Profile.ICategorisedCollection, IResourceAssetCollection {
        public  SYSALIN.Profile.CollectionEvents Events { [MethodImpl(MethodImplOptions.NoInlining)] get { return _successor?.Events; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddItem(IResourceAssetContainer container, GUIDUnion asset, bool persistant = true) {
            _successor.AddItem(container, asset, persistant);
            // Items added with persistant set to false stay in the next layer and trigger no
            // upload.
            if (persistant)
                UploadCategory(container);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false) => _successor.GetItems(persistentOnly);

		[MethodImpl(MethodImplOptions.NoInlining)]
        public IReadOnlyList<GUIDUnion> GetItemsInCategory(IResourceAssetContainer container, bool onlyPersistent = false) => _successor.GetItemsInCategory(container, onlyPersistent);


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasItem(IResourceAssetContainer container, GUIDUnion asset) => _successor.HasItem(container, asset);
		

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveItem(IResourceAssetContainer container, GUIDUnion asset) {
            // Removal happens before the upload, so the written collection no longer holds the
            // item.
            _successor.RemoveItem(container, asset);
            UploadCategory(container);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveItem(GUIDUnion item) {
            _successor.RemoveItem(item);
            // This overload has no container, so it passes null; the upload does not depend on it.
            UploadCategory(null);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UploadCategory(IResourceAssetContainer container) {
            // Writes the whole successor collection under the Consumable name whatever container
            // is given, so every category triggers the same upload.
            CloudProfileWriter.WritePlayerItemCollection(_successor, SYSALIN.Profile.CollectionPlayfabNames.Consumable);
        }
	}
}
