using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;
using ResourceAssets;

namespace SYSALIN.Profile
{
    public partial interface ICategorisedCollection
    {
        /// <summary>
        /// Shares one unlock with the room: the asset's index in the container joins the byte list
        /// that the local player's custom property under key holds.
        /// </summary>
        void SetSharedUnlock(IResourceAssetContainer container, string key, GUIDUnion guid)
        {
            List<byte> indices = LocalSharedUnlockIndices(key);
            int index = SharedUnlockIndexOf(container, guid);
            if (index < 0 || indices.Contains((byte)index))
            {
                return;
            }

            indices.Add((byte)index);
            PublishSharedUnlockIndices(key, indices);
        }

        void RemoveSharedUnlock(IResourceAssetContainer container, string key, GUIDUnion guid)
        {
            List<byte> indices = LocalSharedUnlockIndices(key);
            int index = SharedUnlockIndexOf(container, guid);
            if (index >= 0 && indices.Remove((byte)index))
            {
                PublishSharedUnlockIndices(key, indices);
            }
        }

        /// <summary>
        /// Replaces the shared list under key with these assets; ones the container lacks are
        /// skipped.
        /// </summary>
        void SetSharedUnlocks(IResourceAssetContainer container, string key, List<GUIDUnion> guids)
        {
            var indices = new List<byte>();
            foreach (GUIDUnion guid in guids)
            {
                int index = SharedUnlockIndexOf(container, guid);
                if (index >= 0 && !indices.Contains((byte)index))
                {
                    indices.Add((byte)index);
                }
            }

            PublishSharedUnlockIndices(key, indices);
        }

        /// <summary>
        /// Shares every item this collection holds in the container's category under key.
        /// </summary>
        void CopyToCustomProperties(IResourceAssetContainer container, string key)
        {
            IReadOnlyList<GUIDUnion> items = GetItemsInCategory(container);
            SetSharedUnlocks(container, key, items == null ? new List<GUIDUnion>() : new List<GUIDUnion>(items));
        }

        /// <summary>
        /// The asset's place in the container as a byte list can hold it (0-255), or -1.
        /// </summary>
        static int SharedUnlockIndexOf(IResourceAssetContainer container, GUIDUnion guid)
        {
            for (int i = 0; i <= byte.MaxValue; i++)
            {
                GUIDUnion at = container.GetGUIDAtIndex(i);
                if (at.Equals(guid))
                {
                    return i;
                }
                if (at.IsEmpty)
                {
                    return -1;
                }
            }
            return -1;
        }

        static List<byte> LocalSharedUnlockIndices(string key)
        {
            var player = PhotonNetwork.LocalPlayer;
            return player != null && player.CustomProperties.TryGetValue(key, out object value) && value is List<byte> list
                ? new List<byte>(list)
                : new List<byte>();
        }

        static void PublishSharedUnlockIndices(string key, List<byte> indices)
        {
            PhotonNetwork.LocalPlayer?.SetCustomProperties(new Hashtable { { key, indices } });
        }
    }
}
