/*
 * Keeps one PlayerMarkerVE per player whose marker source belongs to this GameObject, stored in
 * _nameMarkers. Start subscribes to marker-setting, blocklist and interaction-mode events and adds
 * markers for players already present. A remote marker is initialized only after an asynchronous
 * block check, whose continuation runs on the captured synchronization context, and
 * _blockStatusUpdates marks players whose check is still running. Names are visible when any
 * affiliation's show-names setting is on and the tactical view is inactive, and Update applies
 * this to remote markers every frame unless remote markers are hidden.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using ResourceAssets;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    public class PlayerMarkerProvider : MonoBehaviour
    {
        [SerializeField] public VisualTreeAsset markerPrefab;
        [SerializeField] public float playerMarkerHeightOffset;

        [SerializeField]
        [EnumFlags]
        public InteractionMode disabledModes;

        /// <summary>
        /// Entries are added before a remote player's block check finishes, so a marker may be
        /// present but not yet initialized.
        /// </summary>
        public readonly Dictionary<SYSALIN.Game.Player.Player, PlayerMarkerVE> _nameMarkers = new Dictionary<SYSALIN.Game.Player.Player, PlayerMarkerVE>();
        public readonly SYSALIN.Network.AutoUnsubscribeCollection _listener = new SYSALIN.Network.AutoUnsubscribeCollection();
        /// <summary>
        /// OnPlayerBlocked skips players listed here, so a player is not checked twice at the same
        /// time.
        /// </summary>
        public readonly Dictionary<SYSALIN.Game.Player.Player, bool> _blockStatusUpdates = new Dictionary<SYSALIN.Game.Player.Player, bool>();
        /// <summary>
        /// The setting result combined with the tactical view state; OnSettingsChanged writes it,
        /// and Update and OnInteractionModeChanged read it.
        /// </summary>
        public bool _visibleNames;
        public bool _showNamesSetting;

        public IEnumerator Start()
        {
            // Without a prefab the provider subscribes to nothing and creates no markers.
            if (markerPrefab == null)
                yield break;

            _listener.Register(ObjectMarkerDataConst.MarkerSettingsChanged, OnSettingsChanged);
            _listener.Register<string, bool>(IntercomChannelBlocklistDataConst.Name, OnPlayerBlocked);
            _listener.Register<InteractionMode>(InteractionManagerConst.InteractionManager, OnInteractionModeChanged);

            foreach (var p in PlayerList.Instance.AllPlayers)
            {
                OnPlayerAdded(p);
            }
        }

        public void OnDestroy()
        {
            // Iterates over a copy because OnPlayerRemoved removes entries from _nameMarkers.
            foreach (var kv in new List<KeyValuePair<SYSALIN.Game.Player.Player, PlayerMarkerVE>>(_nameMarkers))
            {
                if (kv.Key != null) OnPlayerRemoved(kv.Key);
            }
        }

        public void OnSettingsChanged()
        {
            // True when any of the three affiliations has player names enabled.
            _showNamesSetting =
                    MarkerSettingsUtils.GetShowPlayerNames(ObjectMarkerData.EAffiliation.Friendly)
                    || MarkerSettingsUtils.GetShowPlayerNames(ObjectMarkerData.EAffiliation.Neutral)
                    || MarkerSettingsUtils.GetShowPlayerNames(ObjectMarkerData.EAffiliation.Enemy);

            // Names stay hidden while the tactical scene view is active, and the service must be
            // registered.
            _visibleNames = _showNamesSetting && !Core.Directory.GetService<TacticalSceneViewManager>().isActive;

            ToggleAll(_visibleNames);
        }

        public void OnInteractionModeChanged(InteractionMode mode)
        {
            if (!enabled) return;

            // A mode that shares any flag with disabledModes hides all markers; for example, with
            // disabledModes A|B and mode B the AND is nonzero, so the markers are hidden.
            var isDisabled = (mode & disabledModes) != 0;
            ToggleAll(!isDisabled && _visibleNames);
        }

        public void OnPlayerBlocked(string playFabID, bool blocked)
        {
            // Entries are matched by platform ID, not by player object.
            foreach (var kv in _nameMarkers)
            {
                if (kv.Key.PlayFabID == playFabID)
                {
                    if (_blockStatusUpdates.ContainsKey(kv.Key)) continue;

                    //Keep track of the players so we don't request the same player multiple times, as OnPlayerBlocked is request more than once if more than once player has status updated
                    _blockStatusUpdates[kv.Key] = false;

                    //if the player is already blocked or the marker is not present (try to deblock) we don't request status since nothing is changed, the second part actually shouldn't ever happen
                    if (PlatformBlockHelper.IsPlayerBlockedSync(kv.Key.PlayFabID) == blocked || kv.Value == null)
                    {
                        //Remove the players processing status and return
                        _blockStatusUpdates.Remove(kv.Key);
                        // This returns from the whole method, so later entries are not examined.
                        return;
                    }

                    //Only allow someone to request the blocked status if their local ID is smaller
                    if (blocked == false || string.CompareOrdinal(PlatformAuthenticator.LocalTitlePlayerID, kv.Key.PlayFabID) < 0)
                    {
                        // When blocked, the remote player is checked as the blocker of the local
                        // player; on unblock, the local player is checked as the blocker of the
                        // remote one.
                        var theBlocker = blocked ? kv.Key.PlayFabID : PlatformAuthenticator.LocalTitlePlayerID;
                        var theBlockee = blocked ? PlatformAuthenticator.LocalTitlePlayerID : kv.Key.PlayFabID;
                    
                        // The continuation runs on the captured synchronization context, so it can
                        // touch UI elements and the dictionaries.
                        PlatformBlockHelper.IsEntityBlocked(theBlocker, theBlockee).ContinueWith(x => { 
                            // The marker is toggled only when the service result agrees with the
                            // event; a disagreement is logged and leaves the marker as it is.
                            if (x.Result != blocked)
                            {
                                Core.Logger.LogError("BlockList doesn't match the PlayFab data");
                            }
                            else
                            {
                                _nameMarkers[kv.Key].Toggle(!blocked);
                            }

                            //Remove the players processing status
                            _blockStatusUpdates.Remove(kv.Key);
                        }, TaskScheduler.FromCurrentSynchronizationContext());
                    } else
                    {
                        //Remove the players processing status
                        _blockStatusUpdates.Remove(kv.Key);
                    }
                    
                }
            }
        }

        public void CreateAllBars()
        {
            foreach (var player in PlayerList.Instance.AllPlayers)
            {
                // A null entry ends the whole scan, so players listed after it are not added.
                if (player == null) return;

                // Only players with user data whose marker source belongs to this GameObject are
                // passed on; OnPlayerAdded repeats these checks.
                if (player.User?.UserData != null)
                {
                    if (player.IsLocal)
                    {
                        if (player.PlayerDataAsset != null && player.PlayerDataAsset.Owner == gameObject) OnPlayerAdded(player);
                    }
                    else
                    {
                        if (player.User.UserData.PlayerController?.nameMarkerTransform != null && player.User.UserData.PlayerController.gameObject == gameObject) OnPlayerAdded(player);
                    }
                }
            }
        }

        public void OnPlayerAdded(SYSALIN.Game.Player.Player iPlayer)
        {
            // if its local player we want to add a different marker off of camera

            if (iPlayer == null || (!iPlayer.IsLocal && (iPlayer.User == null || iPlayer.User.UserData == null)))
            {
                Core.Logger.LogError("Couldn't AddNameMarke was " + (iPlayer == null ? "playerData was null " : "") + (iPlayer?.User == null ? "playerData.User was null " : "") + (iPlayer?.User?.UserData == null ? "playerData.User.UserData is null" : ""));
                return;
            }

            // The current local player never gets a name marker from here.
            if (iPlayer == SYSALIN.Game.Player.Player.Local) return;

            if (iPlayer.IsLocal)
            {
                // Other local players need their data asset owned by this GameObject; remote
                // players need a name marker transform on a controller attached to it.
                if (iPlayer.PlayerDataAsset.Owner != gameObject) return;
            }
            else
            {
                if (iPlayer.User.UserData.PlayerController?.nameMarkerTransform == null  || iPlayer.User.UserData.PlayerController.gameObject != gameObject) return;
            }
            
            // Duplicates are rejected, so calling this again for a known player only logs a
            // warning.
            if (_nameMarkers.ContainsKey(iPlayer))
            {
                Core.Logger.LogWarning("Can't add player killobject player " + iPlayer.PlayerName + " is already registered");
                return;
            }

            var ve = new PlayerMarkerVE();
            Transform markerTransform;
            SYSALIN.Client.Player.PlayerController pc = null;
            if (iPlayer.IsLocal)
            {
                markerTransform = iPlayer.PlayerDataAsset.Owner.transform;
            }
            else
            {
                pc = iPlayer.User.UserData.PlayerController;
                markerTransform = pc.nameMarkerTransform;
            }

            // Local markers sit 1 unit above the owner; remote markers sit
            // playerMarkerHeightOffset above the controller's marker transform.
            MarkerData md = new MarkerData() { ActorName = "[P1]", Transform = markerTransform, HeightOffset = iPlayer.IsLocal ? 1f : playerMarkerHeightOffset, PlayerData = iPlayer };

            if (iPlayer.IsLocal)
            {
                ve.Init(md);
                ve.Toggle(true);
            }
            else
            {
                Core.Logger.LogWarning("Check if player is blocked");
                // Marks the player so OnPlayerBlocked ignores it until this check finishes.
                _blockStatusUpdates[iPlayer] = false;
                PlatformBlockHelper.IsEntityBlocked(PlatformAuthenticator.LocalTitlePlayerID, iPlayer.PlayFabID).ContinueWith(x => { 
                    // Initialization waits for the block check, and a blocked player's marker
                    // starts hidden.
                    ve.Init(md);
                    ve.Toggle(!x.Result);
                    _blockStatusUpdates.Remove(iPlayer);
                    Core.Logger.LogWarning("Finished Checking if player is blocked");
                }, TaskScheduler.FromCurrentSynchronizationContext());
                    

                if (pc == null)
                {
                    Core.Logger.LogError("Unable to add player marker ve because PlayerController was null");
                }
                else
                {
                    // The identity panel receives the marker right away, before the block check
                    // completes.
                    pc.InitializeIdentityPanelVE(ve);
                }
            }
            
            _nameMarkers.Add(iPlayer, ve);
        }

        public void OnPlayerRemoved(SYSALIN.Game.Player.Player iPlayer)
        {
            if (iPlayer == null)
                return;

            if (!_nameMarkers.ContainsKey(iPlayer))
            {
                Core.Logger.LogWarning("Tried removing a player marker that oes not exist, player = " + iPlayer.PlayerName);
                return;
            }

            var marker = _nameMarkers[iPlayer];

            var tac = Core.Directory.GetService<TacticalSceneViewManager>();
            // Without the tactical service the entry stays in the dictionary, so a later call can
            // try again.
            if (tac != null)
            {
                tac.RemoveObjectMarker(marker, true);
                _nameMarkers.Remove(iPlayer);
            }
        }

        public void ToggleAll(bool state)
        {
            foreach (var nameMarkerKvp in _nameMarkers)
            {
                // Markers flagged destroyed are skipped.
                if (nameMarkerKvp.Value.destroyed) continue;
                nameMarkerKvp.Value.Toggle(state);
            }
        }

        public void Update()
        {
            var localPlayer = SYSALIN.Game.Player.Player.Local;
            // Solo state comes from the local player's group data; with no local player it is
            // false.
            var isSolo = localPlayer != null && SYSALIN.Web.MegaApiClient.Utils.GroupUtils.IsSoloInstance(SYSALIN.Game.Player.Player.Local.GroupData);
            var easeCLI = isSolo && Core.Settings.GetSetting("ease_cli", false);
            // Remote names are hidden when ease_cli is on in a solo instance, or when hide_remote
            // is on while a game session service exists.
            var hideRemote = easeCLI || (SYSALIN.Game.Subsystems.GameSessionService.Instance != null && Core.Settings.GetSetting("hide_remote", false));

            foreach (var nameMarkerKvp in _nameMarkers)
            {
                // Set on every marker, including the local ones skipped below.
                nameMarkerKvp.Value.isPlayer = true;

                if (nameMarkerKvp.Key == null || nameMarkerKvp.Key.IsLocal)
                    continue;

                if (hideRemote)
                {
                    nameMarkerKvp.Value.Toggle(false);
                    continue;
                }

                else
                {
                    // This runs every frame, so for remote players it replaces what ToggleAll last
                    // applied; the player must also be ready and its controller active in the
                    // hierarchy.
                    nameMarkerKvp.Value.Toggle(_visibleNames && nameMarkerKvp.Key.GetReady()
                        && nameMarkerKvp.Key.User.UserData.PlayerController.gameObject.activeInHierarchy);
                }

            }
        }
    }
}
