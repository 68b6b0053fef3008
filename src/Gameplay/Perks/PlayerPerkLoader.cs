/*
 * Keeps a networked player's perk buff levels in step with the owner's Photon custom property.
 * Start reads any value already published, and OnPlayerPropertiesUpdate reacts to later changes
 * from the same owner. Both go through UpdatePerkBuffLevels, which decodes the int array, rebuilds
 * the linked player's level handler and fires the shared OnPerkBuffLevelsUpdated event. The class
 * also keeps a name-keyed map of equipped ability perks.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using Player = Photon.Realtime.Player;
using Newtonsoft.Json.Linq;
using ResourceAssets;
using UI.Token;
using UnityEngine;
using PlayFab.ClientModels;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Gameplay.Perks {
    public partial class PlayerPerkLoader : MonoBehaviourPun, IInRoomCallbacks {
        /// <summary>
        /// Replaced by a new dictionary on every update. It holds every decoded GUID, including
        /// ones that resolve to no PerkBuff asset.
        /// </summary>
        public Dictionary<GUIDUnion, int> PerkBuffLevels;
        [SerializeField] public LocalPlayer  player;
        /// <summary>
        /// Static, so it fires on any loader's update, and subscribers cannot tell which player
        /// changed.
        /// </summary>
        public static Action OnPerkBuffLevelsUpdated;

        /// <summary>
        /// The ability perks the player has equipped, by perk name.
        /// </summary>
        public readonly Dictionary<string, object> AbilityPerkMap = new Dictionary<string, object>();

        public bool PerkIsEquipped(string perkName)
        {
            // A null name is answered false here, whereas equipping or unequipping a null name
            // makes the dictionary throw.
            return perkName != null && AbilityPerkMap.ContainsKey(perkName);
        }

        public void EquipAbilityPerk(string perkName, object abilityPerk)
        {
            // Equipping a name again replaces the stored perk.
            AbilityPerkMap[perkName] = abilityPerk;
        }

        public void UnequipAbilityPerk(string perkName)
        {
            AbilityPerkMap.Remove(perkName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake() 
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            AssignInitialPerks();
        }
        
        /// <summary>
        /// Takes the levels the owner has already published, if any.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AssignInitialPerks()
        {
            var owner = photonView != null ? photonView.Owner : null;
            // The is-pattern skips the update when the key is absent or holds anything other than
            // an int array.
            if (owner != null && owner.CustomProperties[CloneStarConstants.PERK_BUFF_LEVELS] is int[] levels)
                UpdatePerkBuffLevels(levels);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable() 
        {
            // The subscription lasts only while the component is enabled, so property changes that
            // arrive while it is disabled are not applied until a later change arrives.
            EventsAPI.Events.SubscribeToRoomPropertiesUpdate(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable() 
        {
            EventsAPI.Events.UnsubscribeFromRoomPropertiesUpdate(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdatePerkBuffLevels(int[] serializedPerkBuffLevels) 
        {
            PerkBuffLevels = DeserializePerkBuffLevels(serializedPerkBuffLevels);

            // The local player's own levels are what its perks' mods read.
            if (player != null)
            {
                // Cleared before refilling, so buffs that are absent from the new array no longer
                // keep a stored level.
                player.PerkBuffLevelsHandler.levels.Clear();
                foreach (var pair in PerkBuffLevels)
                    if (GUIDUnion.GetAssetFromGUID(pair.Key)?.Asset is PerkBuff buff)
                        player.PerkBuffLevelsHandler.SetBuffLevel(buff, pair.Value);
            }

            // Fires even when player is null, so listeners refresh for remote copies too.
            OnPerkBuffLevelsUpdated?.Invoke();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<GUIDUnion, int> DeserializePerkBuffLevels(int[] serializedPerkBuffLevels) 
        {
            if (serializedPerkBuffLevels == null) {
                serializedPerkBuffLevels = new int[0];
            }
            var perkBuffLevels = new Dictionary<GUIDUnion, int>();
            // Each perk takes five ints: four GUID parts followed by its level. For example, [a,
            // b, c, d, 3, e, f, g, h, 1] yields two entries with levels 3 and 1. A length not
            // divisible by 5 throws IndexOutOfRangeException on the last group, and a repeated
            // GUID keeps its last level.
            for (int i = 0; i < serializedPerkBuffLevels.Length; i += 5) {
                var guidUnion = new GUIDUnion {
                    d0 = serializedPerkBuffLevels[i + 0],
                    d1 = serializedPerkBuffLevels[i + 1],
                    d2 = serializedPerkBuffLevels[i + 2],
                    d3 = serializedPerkBuffLevels[i + 3]
                };

                int level = serializedPerkBuffLevels[i + 4];
                perkBuffLevels[guidUnion] = level;
            }

            return perkBuffLevels;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetPerks() 
        {
            // Null decodes to an empty map, which clears every level and still fires the event.
            UpdatePerkBuffLevels(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReApplyPerks()
        {
            // Only re-fires the event; the levels stay as they are.
            OnPerkBuffLevelsUpdated?.Invoke();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupPlayerRolesRoomProperty()
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps) 
        {
            // Only changes for this view's owner that carry the perk key trigger an update.
            if (photonView != null && targetPlayer == photonView.Owner && changedProps[CloneStarConstants.PERK_BUFF_LEVELS] is int[] levels)
                UpdatePerkBuffLevels(levels);
        }
        
        /// <summary>
        /// These IInRoomCallbacks members take no action here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerEnteredRoom(Player newPlayer) 
        {
            
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerLeftRoom(Player otherPlayer) 
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged) {
            
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMasterClientSwitched(Player newMasterClient)
        {
            
        }
    }
}
