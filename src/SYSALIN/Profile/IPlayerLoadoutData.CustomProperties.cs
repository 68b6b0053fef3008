using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;
using ResourceAssets;

namespace SYSALIN.Profile
{
    public partial interface IPlayerLoadoutData
    {
        /// <summary>
        /// Shows one loadout item to the room: the local player's custom property under key.
        /// </summary>
        void SetCustomProperty(string key, GUIDUnion value)
        {
            PhotonNetwork.LocalPlayer?.SetCustomProperties(new Hashtable { { key, value } });
        }

        /// <summary>
        /// Sets one slot of the byte array (one asset index a slot) kept under key, growing it to
        /// hold the slot.
        /// </summary>
        void SetCustomMultiSlotProperty(string key, int assetIndex, int slot)
        {
            var player = PhotonNetwork.LocalPlayer;
            byte[] indices = player != null && player.CustomProperties.TryGetValue(key, out object value) && value is byte[] held
                ? held
                : new byte[0];
            if (indices.Length <= slot)
            {
                System.Array.Resize(ref indices, slot + 1);
            }
            else
            {
                indices = (byte[])indices.Clone();
            }

            indices[slot] = (byte)assetIndex;
            SetCustomMultiSlotProperty(key, indices);
        }

        void SetCustomMultiSlotProperty(string key, byte[] assetIndices)
        {
            PhotonNetwork.LocalPlayer?.SetCustomProperties(new Hashtable { { key, assetIndices } });
        }

        /// <summary>
        /// Shows the whole loadout of data to the room, keyed by each container's unlock category:
        /// single items by id, multi-slot items as their asset indices in the container.
        /// </summary>
        void CopyToCustomProperties(IPlayerLoadoutData data)
        {
            var single = data.GetAllItemsWithCategories();
            if (single != null)
            {
                foreach (var pair in single)
                {
                    SetCustomProperty(pair.Key.Category.ToString(), pair.Value);
                }
            }

            var multi = data.GetAllMultiSlotItemsWithCategories();
            if (multi == null)
            {
                return;
            }

            foreach (var pair in multi)
            {
                if (!(pair.Key is IUnlockableDataContainer unlockable) || !(pair.Key is IResourceAssetContainer assets))
                {
                    continue;
                }

                var indices = new byte[pair.Value.Count];
                for (int slot = 0; slot < indices.Length; slot++)
                {
                    int index = ICategorisedCollection.SharedUnlockIndexOf(assets, pair.Value[slot]);
                    indices[slot] = index < 0 ? byte.MaxValue : (byte)index;
                }
                SetCustomMultiSlotProperty(unlockable.Category.ToString(), indices);
            }
        }
    }
}
