/*
 * Unlock-collection layer whose instance members hand every call to _successor unchanged, plus
 * static helpers that read shared unlocks from Photon players' custom properties. A player's
 * shared unlocks under a key are a list of byte indices. GetSharedUnlocks walks every player in
 * the room, turns each index into a GUID through the given container, and groups the players by
 * that GUID. The instance members do no null check on _successor, so it must be set first.
 */
using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.Profile
{
    public partial class PhotonPlayerUnlockSync : ChainOfResponsibility<ICategorisedCollection>, ICategorisedCollection, IResourceAssetCollection
    {
        public IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false)
        {
            return _successor.GetItems(persistentOnly);
        }

        public void RemoveItem(GUIDUnion item)
        {
            _successor.RemoveItem(item);
        }

        public CollectionEvents Events => _successor?.Events;

        /// <summary>
        /// The persistant flag is forwarded to the successor.
        /// </summary>
        public void AddItem(IResourceAssetContainer container, GUIDUnion asset, bool persistant = true)
        {
            _successor.AddItem(container, asset, persistant);
        }

        public void RemoveItem(IResourceAssetContainer container, GUIDUnion asset)
        {
            _successor.RemoveItem(container, asset);
        }

        public bool HasItem(IResourceAssetContainer container, GUIDUnion asset)
        {
            return _successor.HasItem(container, asset);
        }

        public IReadOnlyList<GUIDUnion> GetItemsInCategory(IResourceAssetContainer container,
            bool onlyPersistent = false)
        {
            return _successor.GetItemsInCategory(container, onlyPersistent);
        }

        public void SetSharedUnlock(IResourceAssetContainer container, string key, GUIDUnion guid)
        {
            _successor.SetSharedUnlock(container, key, guid);
        }

        public void RemoveSharedUnlock(IResourceAssetContainer container, string key, GUIDUnion guid)
        {
            _successor.RemoveSharedUnlock(container, key, guid);
        }

        public void SetSharedUnlocks(IResourceAssetContainer container, string key, List<GUIDUnion> guids)
        {
            _successor.SetSharedUnlocks(container, key, guids);
        }
        
        /// <summary>
        /// Returns null both when the player has nothing under key and when the stored value is not
        /// a List&lt;byte&gt;, since 'as' yields null on a type mismatch; a byte array, for
        /// instance, reads as no unlocks.
        /// </summary>
        public static List<byte> GetSharedUnlockIndices(Photon.Realtime.Player player, string key)
        {
            return GetPlayerSharedUnlock(player, key) as List<byte>;
        }

        /// <summary>
        /// The player's custom property stored under key, or null when the player has none.
        /// </summary>
        public static object GetPlayerSharedUnlock(Photon.Realtime.Player player, string key)
        {
            return player != null && player.CustomProperties.TryGetValue(key, out var value) ? value : null;
        }
        
        public void CopyToCustomProperties(IResourceAssetContainer container, string key)
        {
            _successor.CopyToCustomProperties(container, key);
        }
        
        /// <summary>
        /// Keys are GUIDs and values the players sharing them, and GUIDs no player shares are
        /// absent. Example: A holding [0, 2] and B holding [2] gives the GUID at 0 → [A] and the
        /// GUID at 2 → [A, B].
        /// </summary>
        public static Dictionary<GUIDUnion, List<Photon.Realtime.Player>> GetSharedUnlocks(IResourceAssetContainer container, string key)
        {
            var sharedUnlocks = new Dictionary<GUIDUnion, List<Photon.Realtime.Player>>();
            foreach (Photon.Realtime.Player player in PhotonNetwork.PlayerList)
            {
                // A player without a list under key is skipped, not treated as an error.
                List<byte> indices = GetSharedUnlockIndices(player, key);
                if (indices == null)
                {
                    continue;
                }

                foreach (byte index in indices)
                {
                    // An index is a position in the passed container. If the same index appears
                    // twice in one player's list, that player is added twice under its GUID.
                    GUIDUnion guid = container.GetGUIDAtIndex(index);
                    // The list is stored on the first sight of a GUID, so later players append to
                    // that same list.
                    if (!sharedUnlocks.TryGetValue(guid, out List<Photon.Realtime.Player> players))
                    {
                        players = new List<Photon.Realtime.Player>();
                        sharedUnlocks[guid] = players;
                    }
                    players.Add(player);
                }
            }
            return sharedUnlocks;
        }
    }
}
