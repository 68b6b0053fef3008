using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Client.Player;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// The local player's character cosmetics: the characters registered with it and the cosmetic
    /// assets kept, by key, in the local Photon player's properties.
    /// </summary>
    public static class PlayerCharacterData
    {
        public static readonly string[] CosmeticKeys =
        {
            PlayerCustomizationKeys.SHIP_PROJECTION_COLOR,
            PlayerCustomizationKeys.PLAYER_COLOR,
            PlayerCustomizationKeys.PLAYER_ARMOR_PATTERN,
        };

        public static readonly List<PlayerCharacterCustomization> Players = new List<PlayerCharacterCustomization>();

        /// <summary>
        /// The character of the local client, once one has registered.
        /// </summary>
        public static PlayerCharacterCustomization LocalCharacter { get; private set; }

        /// <summary>
        /// Registers the character; destroyed ones are dropped. The local owned one also becomes
        /// LocalCharacter.
        /// </summary>
        public static void SetPlayer(PlayerCharacterCustomization character)
        {
            Players.RemoveAll(p => p == null);
            if (character == null)
                return;
            if (!Players.Contains(character))
                Players.Add(character);
            if (character.IsPlayerLocal && character.IsMyPlayableCharacter)
                LocalCharacter = character;
        }

        /// <summary>
        /// Applies the local player's saved cosmetics to the local character. With syncToRoom they
        /// are also written back to the local Photon player while in a room; with clearMissing,
        /// keys with no value are written as null, which removes them.
        /// </summary>
        public static void SaveCosmetic(bool syncToRoom, bool clearMissing)
        {
            var local = PhotonNetwork.LocalPlayer;
            var props = new Hashtable();
            foreach (var key in CosmeticKeys)
            {
                object value = null;
                if (local != null && local.CustomProperties != null)
                    local.CustomProperties.TryGetValue(key, out value);
                if (value != null || clearMissing)
                    props[key] = value;
            }

            if (syncToRoom && local != null && PhotonNetwork.InRoom)
                local.SetCustomProperties(props);

            if (LocalCharacter != null)
                LocalCharacter.OnPlayerLocalCustomizationUpdate(props);
        }

        /// <summary>
        /// The asset whose GUID the player's property (the local player's when none is given) holds
        /// under the key, when it is a T; null otherwise.
        /// </summary>
        public static T GetUnlockable<T>(string key, Photon.Realtime.Player player = null) where T : class
        {
            var local = player ?? PhotonNetwork.LocalPlayer;
            if (local == null || local.CustomProperties == null)
                return null;
            if (!local.CustomProperties.TryGetValue(key, out var value))
                return null;
            switch (value)
            {
                case T asset:
                    return asset;
                case GUIDUnion guid:
                    return ClientData.iGetPointer<T>(guid, out var found) ? found : null;
                default:
                    return null;
            }
        }
    }
}
