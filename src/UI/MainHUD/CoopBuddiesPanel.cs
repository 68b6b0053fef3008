/*
 * Keeps a HUD list of co-op teammates. Each spawned player gets a CoopBuddyController holding its
 * shared data and a CoopBuddyView cloned from CoopBuddyPrefab into the BuddiesContainer element,
 * and both are keyed by the same Player in buddies and view. Voice events from VoipManager and
 * Photon room and player property updates are matched back to those entries and written into the
 * controller data or into the view's menu options. Start registers the panel with
 * PUNNetworkManager and the VoipManager events, and OnDestroy removes the same registrations, so
 * the two must stay paired. Mute, unmute, block and kick requests raised by a view are handled
 * here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;
using Time = UnityEngine.Time;
using SYSALIN.Client;
using SYSALIN.Client.PlayerData;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Opsive.UltimateCharacterController.Game;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.Serialization;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Player = SYSALIN.Game.Player.Player;

namespace UI.MainHUD
{
    public class CoopBuddiesPanel : HUDElement, IInRoomCallbacks
    {
        public VisualTreeAsset CoopBuddyPrefab;
        public UIDocument doc;
        /// <summary>
        /// Controllers per spawned player. PlayerSpawned replaces an existing entry instead of
        /// adding a second key for the same player, and PlayerRemoved deletes it.
        /// </summary>
        public Dictionary<Player, CoopBuddyController> buddies = new Dictionary<Player, CoopBuddyController>();
        /// <summary>
        /// Holds the same players as buddies. The mute handlers index this dictionary with buddies'
        /// keys, so a player present in buddies but missing here makes those lookups throw
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<Player, CoopBuddyView> view = new Dictionary<Player, CoopBuddyView>();

        public void Start()
        {
            PUNNetworkManager.instance.AddCallbackTarget(this);
            ((VoipManager)VoipManager.instance).OnPlayerMicMuted += MicrophoneMuteChanged;
            ((VoipManager)VoipManager.instance).DefeanedMute += MuteChanged;

        }

        /// <summary>
        /// Raised by a view's OnBlockRes with an account id, which is compared against PL.u.E on
        /// each buddy's UserEntity TagObject. Blocking mutes at once. Unblocking unmutes, unless
        /// the block list has not loaded yet.
        /// </summary>
        public void OnPlayerBlocked(string playFabID, bool blocked)
        {

            foreach(var buddy in buddies)
            {
                if(playFabID == ((UserEntity)buddy.Key.TagObject).PL.u.E)
                {
                    if(blocked)
                    {
                        VoipManager.instance.MutePlayer(buddy.Key);
                    }
                    else
                    {

                        // Until the list has loaded, the unmute is queued as a completion action
                        // that rechecks IsBlocked, so a player the list still holds stays muted.
                        if(CompanyBlockListManager.instance.initialized == false)
                        {
                            CompanyBlockListManager.instance.AddToCompletionActions((ex) => {
                                if(CompanyBlockListManager.instance.IsBlocked(buddy.Key.TagObject))
                                {
                                    VoipManager.instance.MutePlayer(buddy.Key);
                                }
                                else
                                {
                                    VoipManager.instance.UnmutePlayer(buddy.Key);
                                }
                            });
                        }
                        else
                        {
                            VoipManager.instance.UnmutePlayer(buddy.Key);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Handles OnPlayerMicMuted in three steps. It finds the voice entries with this cloud id,
        /// then the buddies whose UserKey entity id equals that entry's PlayFabID, then mirrors the
        /// state into the data and into the view option whose click method is named ToggleMicMute.
        /// The option is found by method name, so renaming that method on the view breaks the
        /// lookup.
        /// </summary>
        public void MicrophoneMuteChanged(string cloudID, bool state)
        {

            foreach(var data in VoipManager.instance.vData)
            {
                if (data.Value.cloudID == cloudID)
                {
                    foreach(var kvp in buddies)
                    {
                        if(((PlayFab.ClientModels.EntityKey)kvp.Key.CustomProperties["UserKey"]).Id == data.Value.PlayFabID)
                        {
                            kvp.Value.Data.isMuted = state;
                            view[kvp.Key].container.experienceCursor.options.Find((ex) => ex.onClick != null && ex.onClick.method.Name == "ToggleMicMute")._active = state;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Handles DefeanedMute the same way, but matches the buddy's UserKey id against the voice
        /// entry's dictionary key instead of its PlayFabID, and updates the ToggleMute option.
        /// </summary>
        public void MuteChanged(string cloudID, bool state)
        {
            foreach (var data in VoipManager.instance.vData)
            {
                if (data.Value.cloudID == cloudID)
                {
                    foreach (var kvp in buddies)
                    {
                        if (((PlayFab.ClientModels.EntityKey)kvp.Key.CustomProperties["UserKey"]).Id == data.Key)
                        {
                            kvp.Value.Data.isMuted = state;
                            view[kvp.Key].container.experienceCursor.options.Find((ex) => ex.onClick != null && ex.onClick.method.Name == "ToggleMute")._active = state;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds the entry for a spawned player and replaces any earlier controller and card for
        /// that player, so a respawn leaves one card. The view is added to the view dictionary
        /// before DelayedCheck, because the coroutine started there reads both buddies and view.
        /// </summary>
        public void PlayerSpawned(Player player)
        {
            var data = GetPlayerData(player);

            CoopBuddyController controller = new CoopBuddyController
            {
                player = player,
                Data = data
            };

            if (buddies.ContainsKey(player))
            {
                buddies[player] = controller;
            }
            else
            {
                buddies.Add(player, controller);
            }

            // Drops the old card. The break is required because the dictionary is modified inside
            // its own foreach, and advancing the enumerator afterwards would throw
            // InvalidOperationException.
            foreach (var kvp in view)
            {
                if (player == kvp.Key)
                {
                    view.Remove(kvp.Key);
                    kvp.Value.RemoveFromHierarchy();
                    break;
                }
            }

            // Clones the prefab tree and takes its first CoopBuddyView. The view itself, not the
            // cloned root, is what goes into BuddiesContainer.
            var buddyTree = CoopBuddyPrefab.Instantiate();
            var test = buddyTree.Q<CoopBuddyView>();
            test.Init(controller);
            test.OnBlockRes += OnPlayerBlocked;
            test.muteRequested += MuteVoice;
            test.unmuteRequested += UnmuteVoice;

            test.kickRequested += KickSelected;
            doc.rootVisualElement.Q<VisualElement>("BuddiesContainer").Add(test);

            // A logging callback is attached only when PL.u.Dy is non-empty; an empty value gets a
            // null callback.
            Action<string> callback = string.Empty.Equals(((UserEntity)player.TagObject).PL.u.Dy) ? null : (i) => Debug.Log($"[Display Name = {i}]");
            // The spawned label is kept both on the view's _customLabel and in playerDataLabels.
            playerDataLabels.Add(test._customLabel = SpawnNameEntryLabel(((UserEntity)player.TagObject).PL.u.Dy, callback));


            view.Add(player, test);
            // The id of the UserKey EntityKey property is what gets passed on as the cloud id. The
            // mute state is read one frame later.
            DelayedCheck(((PlayFab.ClientModels.EntityKey)player.CustomProperties["UserKey"]).Id);
        }

        /// <summary>
        /// Sets isSpeaking on buddies whose UserKey id equals the key of a voice entry with this
        /// cloud id. Only the data changes, not the view options.
        /// </summary>
        public void SpeechDetected(string cloudID, bool state)
        {
            foreach (var data in VoipManager.instance.vData)
            {
                if (data.Value.cloudID == cloudID)
                {
                    foreach (var kvp in buddies)
                    {
                        if (((PlayFab.ClientModels.EntityKey)kvp.Key.CustomProperties["UserKey"]).Id == data.Key)
                        {
                            kvp.Value.Data.isSpeaking = state;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unmutes through VoipManager, then reads the player's voice data back, so the ToggleMute
        /// option shows the manager's resulting isMuted instead of assuming false.
        /// </summary>
        public void UnmuteVoice(Player player)
        {
            VoipManager.instance.UnmutePlayer(player);
            VoipManager.instance.GetData(player, i =>
            {
                view[player].container.experienceCursor.options.Find((ex) => ex.onClick != null && ex.onClick.method.Name == "ToggleMute")._active = i.isMuted;
            });
        }

        /// <summary>
        /// Mirror of UnmuteVoice: the option follows whatever isMuted GetData reports after the
        /// mute.
        /// </summary>
        public void MuteVoice(Player player)
        {
            VoipManager.instance.MutePlayer(player);
            VoipManager.instance.GetData(player, i =>
            {
                view[player].container.experienceCursor.options.Find((ex) => ex.onClick != null && ex.onClick.method.Name == "ToggleMute")._active = i.isMuted;
            });
        }

        /// <summary>
        /// Accepts any OrbitObject and returns early for anything that is not a Player.
        /// </summary>
        public void PlayerRemoved(OrbitObject a)
        {
            var player = a as Player;
            if (player == null)
            {
                return;
            }
            buddies.Remove(player);

            // Same single removal as in PlayerSpawned; the break keeps the modified dictionary
            // from being enumerated again.
            foreach (var kvp in view)
            {
                if (player == kvp.Key)
                {
                    view.Remove(kvp.Key);
                    kvp.Value.RemoveFromHierarchy();
                    break;
                }
            }
        }

        /// <summary>
        /// After a 0.1 s DOTween delay, sends a KICK_PLAYER RPC carrying the local PlayFabId and
        /// the target's UserId and NickName.
        /// </summary>
        public void KickSelected(Player player)
        {
            Debug.Log($"[PLAYER NAME] {player.NickName}");
            DOVirtual.DelayedCall(0.1f, () =>
            {
                PUNNetworkManager.instance.OnlySendRPC(NetworkPacketType.KICK_PLAYER, new object[] { CloudVariableManager.instance.PlayFabId, player.UserId, player.NickName });
            });
        }

        public void DelayedCheck(string obj)
        {
            StartCoroutine(CheckInitialVoipState(obj));
        }

        /// <summary>
        /// Waits one frame, then applies VoipManager.Muted for the id to the matching buddies
        /// exactly as MicrophoneMuteChanged does, including the ToggleMicMute option.
        /// </summary>
        public IEnumerator CheckInitialVoipState(string cloudID)
        {
            yield return null;

            bool state = VoipManager.instance.Muted(cloudID);
            foreach (var data in VoipManager.instance.vData)
            {
                if (data.Value.cloudID == cloudID)
                {
                    foreach (var kvp in buddies)
                    {
                        if (((PlayFab.ClientModels.EntityKey)kvp.Key.CustomProperties["UserKey"]).Id == data.Value.PlayFabID)
                        {
                            kvp.Value.Data.isMuted = state;
                            view[kvp.Key].container.experienceCursor.options.Find((ex) => ex.onClick != null && ex.onClick.method.Name == "ToggleMicMute")._active = state;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes every registration made in Start; skipping one would leave VoipManager or
        /// PUNNetworkManager holding a reference to this panel.
        /// </summary>
        public void OnDestroy()
        {
            ((VoipManager)VoipManager.instance).OnPlayerMicMuted -= MicrophoneMuteChanged;
            ((VoipManager)VoipManager.instance).DefeanedMute -= MuteChanged;
            PUNNetworkManager.instance.RemoveCallbackTarget(this);
        }

        /// <summary>
        /// Empty callback members; buddies are added and removed through PlayerSpawned and
        /// PlayerRemoved instead.
        /// </summary>
        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
        }

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {
        }

        /// <summary>
        /// Acts only when Health and MaxHealth both appear in the same update. Both are unboxed as
        /// float, so any other boxed type throws InvalidCastException. Every controller receives
        /// the values, but UpdateHp applies them only to the local player's entry.
        /// </summary>
        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
            if (!propertiesThatChanged.ContainsKey("Health") || !propertiesThatChanged.ContainsKey("MaxHealth"))
            {
                return;
            }

            buddies.ForEach((i) =>
            {
                i.Value.UpdateHp((float)propertiesThatChanged["Health"], (float)propertiesThatChanged["MaxHealth"]);
            });
        }

        /// <summary>
        /// Matches players by UserId rather than by Player reference, then lets PlayerDataHelper
        /// copy the changed keys into that view's shared data.
        /// </summary>
        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
        {
            foreach (var kvp in view)
            {
                if (kvp.Key.UserId == targetPlayer.UserId)
                {
                    PlayerDataHelper.OnPlayerPropertiesUpdate(changedProps, kvp.Value.Data);
                }
            }
        }

        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {
        }
    }
}
