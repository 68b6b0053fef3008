/*
 * Runs the ship loadout terminal screen. It builds the ship, loadout and resource lists from the
 * UIDocument, waits for the loadout translation, then fetches the player's loadouts and starts on
 * the last spawned ship or the current one. Picking a loadout leads to OnShipChosen, which stores
 * the loadout's ship in the ship inventory, updating or adding it. It then sets that ship as
 * current, reloads the profile and tells the hub's ship manager. Other methods narrow, select or
 * redisplay loadouts, and OnDestroy removes the subscriptions taken in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Client.Player.Interactions;
using FMODUnity;
using Gameplay.Hub;
using PlayFab;
using SYSALIN.Game.Player;
using ResourceAssets;
using UI.Core;
using UI.Core.Audio;
using UI.PowerTerminal;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Localization.Settings;
using UnityEngine.Serialization;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;

namespace UI.ShipLoadoutTerminal
{
    [RequireComponent(typeof(UIAudioProvider), typeof(UILocalizationProvider))]
    public partial class ShipLoadoutTerminal : MonoBehaviour, NavigatableUI
    {

        public VisualTreeAsset ListEntryPrefab;
        public VisualTreeAsset ResourceListEntry;
        public VisualTreeAsset ShipEntryPrefab;
        public VisualElement root;

        public Label unavailableMessage;

        public ShipLoadoutList loadoutList;

        public ModuleLayout display;
        
        public ModuleList moduleList;
        
        public ResourceList resources;

        public UILocalizationProvider localizationProvider;

        public bool ignoringRankReqs = false;

        /// <summary>
        /// Runs as a coroutine; localizationProvider must be assigned before it, since the wait
        /// loop reads it every frame.
        /// </summary>
        public IEnumerator Start()
        {
            // Requires a UIDocument on the same object.
            root = GetComponent<UIDocument>().rootVisualElement;
            loadoutList = new ShipLoadoutList
            {
                shipEntryContainer = root.Q("ship-entries"),
                ShipEntries = new List<ShipEntry>(),
                loadouts = new LoadoutList
                {
                    header = root.Q<Label>("loadouts-header"),
                    list = new ScrollList<ShipLoadoutDataDef> { ve = root.Q<ScrollView>("loadouts"), entryPrefab = ListEntryPrefab }
                }
            };
            // A pick in the loadout list chooses that loadout's ship.
            loadoutList.loadouts.list.OnEntryClicked += loadoutList.loadouts.EntryClicked;
            loadoutList.loadouts.OnEntryClicked += OnShipChosen;
            // _manipulators starts empty, so rows must be registered in it before BindItem binds
            // them.
            resources = new ResourceList { resourcesPanel = root.Q("resources"), entryList = root.Q<ListView>("resource-list"), listPrefab = ResourceListEntry, _manipulators = new() };

            // Wait for the loadout to be translated before continuing.
            while(localizationProvider.Localization == null || !localizationProvider.Localization.loadoutTranslationFinished)
            {
                yield return null;
            }

            var termProvider = GetComponent<TerminalAccessProvider>();

            // Subscribed only after translation is done; OnDestroy removes both this handler and
            // the logout handler.
            termProvider.PlayerClusterManager.PlayerInteractions.OnContextChange += ContextInfoChanged;

            termProvider.PlayerClusterManager.OnLogout += OnLogout;
            
            loadoutList.loadouts.header.text = localizationProvider.Localization.GetLocalizedString("loadout_terminal_loadouts");
            // HSVSpawnManager's last selected ship wins unless it is zero, in which case the
            // inventory's current ship is used.
            loadoutList.shipListed = HSVSpawnManager.lastSelectedShipGUID != GUIDUnion.zero ? 
                    HSVSpawnManager.lastSelectedShipGUID : termProvider.PlayerClusterManager.ShipInventory.CurrentShip;
            
            // The loadouts arrive through the success callback; a failure shows an error instead.
            termProvider.PlayerClusterManager.LoadoutInventory.GetAllLoadouts(
                l => SetLoadouts(l),
                f => ErrorDisplayManager.DisplayError(
                    "Loadout Terminal - No Loadouts Received"));

            yield return null;
        }

        public void OnDestroy()
        {
            // Removing a handler that was never added is allowed for C# events.
            UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocaleChanged -=
                loadoutList.loadouts.Relocalize;

            var termProvider = GetComponent<TerminalAccessProvider>();
            // The null checks let teardown continue when the provider or its manager is already
            // gone.
            if (termProvider != null && termProvider.PlayerClusterManager != null)
            {
                termProvider.PlayerClusterManager.PlayerInteractions.OnContextChange -= ContextInfoChanged;
                termProvider.PlayerClusterManager.OnLogout -= OnLogout;
            }

            loadoutList.Dispose();

            loadoutList.loadouts.Dispose();

            resources.Dispose();
        }
        
        public void OnQuestSelected(QuestAssetRef quest, HubQuestManager.SessionStartType startType, int seed)
        {
            Debug.Log("New Quest Selected: "+quest.Get().DisplayNameInternal);
        }

        public void ReapplyCurrentShip()
        {
            // Captured before the wait, so the ship shown at call time is reapplied even if the
            // shown ship changes in between.
            GUIDUnion current = loadoutList.ShipListed;

            // GeneralUtilities.WaitOneFrame runs the rebuild with the current availableLoadouts as
            // its argument.
            GeneralUtilities.WaitOneFrame(this, l => loadoutList.SetLoadouts(l, current),
                loadoutList.availableLoadouts);
        }
        
        public void OnShipChosen(ShipLoadoutDataDef shipDef)
        {
            GUIDUnion shipGuid = shipDef.ShipGuid;

            var termProvider = GetComponent<TerminalAccessProvider>();

            // Runs once the ship object is stored: it sets the ship current and, on success,
            // reloads the profile with TRIGGER_RELOAD_HSV.
            Action<GUIDUnion> onSuccess = (shipG) =>
            {
                Debug.Assert(termProvider != null);
                
                termProvider.PlayerClusterManager.ShipInventory.SetCurrentShip(shipG, 
                    sg =>
                    {
                        PlayerManager.instance.localPlayer.manager.commandManager.RefreshProfile(
                            CommandManager.RefreshProfileFlags.TRIGGER_RELOAD_HSV, sg);
                        // Once the owned ship is set, the hub's ship manager tells every client of
                        // the session which ship is chosen.
                        if (HubShipManager.Instance != null)
                            HubShipManager.Instance.SelectShip(shipDef.guid.GetAsArray());
                    },
                    () => ErrorDisplayManager.DisplayError("Invalid Ship"));
            };

            // Looks the ship up among all inventory items; the break means only the first item
            // with a matching GUID is handled.
            termProvider.PlayerClusterManager.ShipInventory.GetAllItems(arr =>
            {
                foreach (var shipDef in arr)
                {
                    if (shipDef.GUID == shipGuid)
                    {
                        ShipItem shipItem = new ShipItem(shipDef);
                        // Items whose PlatformId is STEAM keep that flag; any other platform is
                        // stored as PLAYFAB.
                        shipItem.FromPlatform = shipDef.PlatformId == PlatformFlags.STEAM
                            ? PlatformFlags.STEAM
                            : PlatformFlags.PLAYFAB;



                        var request = ConvertShipToAddRequest.Create(shipItem);
                        
                        void Success()
                        {
                            // Defers onSuccess through WaitOneFrame, passing the ship GUID.
                            GeneralUtilities.WaitOneFrame(this, l => onSuccess(l), shipGuid);
                        }

                        // The request's ItemInstanceId decides the path: an existing object is
                        // updated and a missing one is added, and both paths reach Success.
                        termProvider.PlayerClusterManager.ShipInventory.GetObject(request.ItemInstanceId, s =>
                        {
                            if (s != null)
                            {
                                termProvider.PlayerClusterManager.ShipInventory.UpdateObject(shipDef.GUID, shipDef,
                                    Success,
                                    f => Debug.LogError(f));
                            }
                            else
                            {
                                // Builds a fresh request from the same ship item for the add.
                                termProvider.PlayerClusterManager.ShipInventory.AddObject(ConvertShipToAddRequest.Create(shipItem), () =>
                                {
                                    Success();
                                }, failure =>
                                {
                                    Debug.LogError($"Failed to add ship to player: {shipDef.name}");
                                    Debug.LogError(failure);
                                });
                            }
                        },
                            f => Debug.LogError(f));

                        break;
                    }
                }
            }, 
            f => ErrorDisplayManager.DisplayError("Invalid Ship"));
        }
        
        /// <summary>
        /// Filters by runtime type, not identity: every available loadout whose type equals a
        /// restricted loadout's type is kept. With one restricted def of type X, all available X
        /// loadouts remain. Only availableLoadouts is replaced; the entry buttons are not rebuilt
        /// here.
        /// </summary>
        public void RestrictAvailableLoadouts(List<ShipLoadoutDataRef> restrictedLoadouts)
        {
            List<Type> types = new List<Type>();
            List<ShipLoadoutDataDef> newLoadouts = new List<ShipLoadoutDataDef>();
            foreach(var loadout in restrictedLoadouts)
            {
                types.Add(loadout.Get().GetType());
            }
            foreach (var c in loadoutList.availableLoadouts)
            {
                if(types.Contains(c.GetType()))
                {
                    newLoadouts.Add(c);
                }
            }
            loadoutList.availableLoadouts = newLoadouts;
        }
        
        /// <summary>
        /// Select adds def to the list's source when it is absent; EntrySelected then clears the
        /// selection and selects def, ignoring null.
        /// </summary>
        public void ShowSelection(ShipLoadoutDataDef def)
        {
            if (!loadoutList.ContainsLoadout(def))
            {
                loadoutList.Select(def);
            }
            
            loadoutList.EntrySelected(def);
        }
        
        /// <summary>
        /// Shows the ship's loadouts, then chooses the first available loadout for it. At least one
        /// must exist, since OnShipChosen reads the result's ShipGuid.
        /// </summary>
        public void PUNSelectShip(GUIDUnion shipGuid)
        {
            loadoutList.OnShipEntryClicked(shipGuid);
            OnShipChosen(
                    loadoutList.availableLoadouts.Find(a => 
                        a.ShipGuid == shipGuid));
        }

        public void Display(ShipLoadoutDataDef def)
        {
            // A known loadout returns early after ShowSelection, so display.OnSelected is assigned
            // only for an unknown or null definition.
            if (loadoutList.availableLoadouts.Contains(def))
            {
                ShowSelection(def);
                return;
            }
            
            // A null definition refreshes the shown ship's loadouts instead of selecting one.
            if(def != null)
                loadoutList.Select(def);
            else 
                loadoutList.RefreshLoadouts();
            
            display.OnSelected = OnShipChosen;
        }
        
        public void OnEnterUI()
        {
            // Entering and leaving switch the root's display between Flex and None.
            root.style.display = DisplayStyle.Flex;
        }

        public void OnLeaveUI()
        {
            root.style.display = DisplayStyle.None;
        }
        
        public void OnNext(InputAction.CallbackContext a)
        {
        }

        public void OnPrev(InputAction.CallbackContext a)
        {
        }
    }
}
