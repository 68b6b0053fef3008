/*
 * Runs the fabricator terminal's interface. At the end of the first frame, Start builds a shared
 * FabricatorData and hooks it to the fabricator module's upgrade and socket events. It then
 * creates one controller per ribbon page (fabrication, inscription, recycle, upgrade) over
 * tabs.Tabs[0] to [3], and every controller holds that same Data. Socket changes reach the open
 * tab through Data.OnFabricatorSocketItemChanged and SocketItemChanged, while tab selection and
 * Refresh dispatch on the ribbon's current tab type. OnDestroy disposes the tabs and removes the
 * module handlers that SetupNewData added, using whichever Data is current then.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using Client.Player.Interactions;
using Gameplay.Factory;
using Gameplay.Terminals;
using UI;
using UI.Core;
using UI.LoadoutTerminal;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.UIElements;
namespace UI.Fabricator
{
    public partial class FabricatorTerminal : MonoBehaviour, NavigatableUI
    {
        /// <summary>
        /// Root class toggled while the fabricator works; ChangedWorking writes the same text as a
        /// literal, so a rename has to change both.
        /// </summary>
        public const string FABRICATOR_WORKING_STATE = "fabricator-state__working";
        public FabricatorModule Fabricator;
        public UIDocument UIDoc;
        public VisualTreeAsset PurchaseItem;
        public CarryableFactoryLogic Logic;
        public ContextInfo EmptyShelfInfo;
        /// <summary>
        /// Replaced on every SetupNewData call; each tab controller keeps a reference to it, so a
        /// new Data also needs SetupNewTabs.
        /// </summary>
        public FabricatorData Data;
        public UILocalizationProvider Localization;
        public ContextInfo alloy;
        public TabsRibbon tabs;
        public FabricationTab fabricationTab;
        public InscriptionTab inscriptionTab;
        public RecycleTab recycleTab;
        public UpgradeTab upgradeTab;
        public TerminalScreen screen;
        public void Awake()
        {
            // Start calls this again once the tabs exist.
            InitInputManager(FindObjectOfType<InputManager>());
        }
        public void OnDestroy()
        {
            DisposeOfTabs();
            Fabricator.OnFabricatorUpgradeEnded -= OnFabricatorUpgradeEnded;
            Fabricator.Socket.OnAcquireCarryable -= Data.OnSocketCarryableAdded;
            Fabricator.Socket.OnRemoveCarryable -= Data.OnSocketCarryableRemoved;
        }
        /// <summary>
        /// Each dispose is null-conditional so this can run before SetupNewTabs, as Start does, and
        /// in OnDestroy when Start never got that far.
        /// </summary>
        public void DisposeOfTabs()
        {
            fabricationTab?.Dispose();
            inscriptionTab?.Dispose();
            recycleTab?.Dispose();
            upgradeTab?.Dispose();
        }
        public void SessionBasedUnlockPoolItemAdded(GUIDUnion carryableGuid)
        {
            // Only GUIDs whose Derived is 8 pass, and only while a game instance exists in online
            // mode; other calls do nothing.
            if (carryableGuid.Derived == 8 && Client.Game.Instance != null && Client.Game.Instance.IsOnlineMode)
            {
                inscriptionTab.SessionBasedUnlockPoolItemAdded(carryableGuid);
            }
        }
        public void OnFabricatorUpgradeEnded(int newTier)
        {
            // The control button is re-enabled for any newTier.
            inscriptionTab.SetControlButtonInteractable(true);
        }
        public IEnumerator Start()
        {
            // The setup below runs at the end of the first frame, not on Start's first step.
            yield return new WaitForEndOfFrame();
            SetupNewData();
            // Keeps a ribbon set in the inspector; otherwise takes the first TabsRibbon under the
            // document root.
            tabs ??= UIDoc.rootVisualElement.Q<TabsRibbon>();
            tabs.OnTabSelection += OnTabSelected;
            tabs.Init();
            // Drops controllers from any earlier setup before new ones replace them.
            DisposeOfTabs();
            SetupNewTabs();
            PrintNow();
            InitInputManager(FindObjectOfType<InputManager>());
        }
        /// <summary>
        /// Tells the tabs' listeners of the player's commodity amounts that changed.
        /// </summary>
        public void Update()
        {
            fabricationTab?.ShopPanel.CheckCommodityAmounts();
            inscriptionTab?.ShopPanel.CheckCommodityAmounts();
            ShopPanel.CheckCommodityAmounts();
        }
        public void OnTabSelected(int tabIndex)
        {
            // Picks the screen by tab type, not by tabIndex: Inscribe shows Checkout, Recycle
            // shows Excavatory, and every other type shows Cart.
            switch (tabs.CurrentTabType)
            {
                case TabsRibbon.ETab.Inscribe:
                    screen.EmitScreenTriggered(0, TerminalScreen.EScreen.Checkout);
                    break;
                case TabsRibbon.ETab.Recycle:
                    screen.EmitScreenTriggered(0, TerminalScreen.EScreen.Excavatory);
                    break;
                default:
                    screen.EmitScreenTriggered(0, TerminalScreen.EScreen.Cart);
                    break;
            }
        }
        public void SetupNewData()
        {
            Data = new FabricatorData { logic = Logic };
            // The shelf station comes from the revealer, so the revealer must be built from Data
            // and Logic first.
            Data.Revealer = new ItemRevealer(Data, Logic);
            Data.ShelfStation = Data.Revealer.CreateDummyStation();
            alloy = Localization.ProvideContextInfo("Materials/CommonAlloys");
            EmptyShelfInfo = Localization.ProvideContextInfo("Reveal/Empty");
            // OnDestroy removes these three handlers again.
            Fabricator.OnFabricatorUpgradeEnded += OnFabricatorUpgradeEnded;
            Fabricator.Socket.OnAcquireCarryable += Data.OnSocketCarryableAdded;
            Fabricator.Socket.OnRemoveCarryable += Data.OnSocketCarryableRemoved;
        }
        public void SetupNewTabs()
        {
            // Controllers map to ribbon pages by position 0 to 3; the switch in SocketItemChanged
            // uses the same indices, so reordering pages means changing both.
            fabricationTab = new FabricationTab { root = tabs.Tabs[0], data = Data };
            inscriptionTab = new InscriptionTab { root = tabs.Tabs[1], data = Data, wrongObjectInserted = EmptyShelfInfo, fabricatorModeTabs = tabs };
            recycleTab = new RecycleTab { root = tabs.Tabs[2], data = Data, _alloy = alloy, fabricatorModeTabs = tabs };
            upgradeTab = new UpgradeTab { root = tabs.Tabs[3], data = Data, _alloyInfo = alloy, _module = Fabricator };
            // Callbacks are set before any tab's OnEnter runs.
            recycleTab.OnValidItemInserted = ValidItemInserted;
            recycleTab.SetAutoRecycleAllowance = Fabricator.SetAutoRecycleAllowance;
            Data.OnFabricatorSocketItemChanged += SocketItemChanged;
            fabricationTab.OnEnter();
            inscriptionTab.OnEnter();
            recycleTab.OnEnter();
            // Copies the module's setting into the toggle without raising its change event, so
            // nothing is written back to the module.
            recycleTab._autoRecycleToggle.SetValueWithoutNotify(Fabricator.AutoRecycleAllowed);
            upgradeTab.OnEnter();
        }
        public void PrintNow()
        {
            UIDoc.rootVisualElement.RequireElementBlurTooltip(new EmitCartTooltip(this));
        }
        public void InscribeNow()
        {
            UIDoc.rootVisualElement.RequireElementBlurTooltip(new EmitInscribeTooltip(this));
        }
        public void RecycleNow()
        {
            UIDoc.rootVisualElement.RequireElementBlurTooltip(new EmitRecycleTooltip(this));
        }
        /// <summary>
        /// The item in the fabricator's socket changed: the open tab shows it and what it can do with it.
        /// </summary>
        public void SocketItemChanged(UI.LoadoutTerminal.PurchasableItem item)
        {
            Data.SocketItem = item;
            // Index 1, 2 and 3 pick inscription, recycle and upgrade; 0 or any other value falls
            // to fabrication.
            FabricatorActionTab open = tabs.CurrentTabIndex switch
            {
                1 => inscriptionTab,
                2 => recycleTab,
                3 => upgradeTab,
                _ => fabricationTab
            };
            open.SocketChanged(item);
        }
        public void ValidItemInserted()
        {
            Refresh(true);
        }
        public void Refresh(bool obj)
        {
            // Only Inscribe, Recycle and Stock tab types refresh; other types leave the view as it
            // is.
            switch (tabs.CurrentTabType)
            {
                case TabsRibbon.ETab.Inscribe:
                    inscriptionTab.Refresh();
                    break;
                case TabsRibbon.ETab.Recycle:
                    recycleTab.Refresh();
                    break;
                case TabsRibbon.ETab.Stock:
                    UpdateStats();
                    break;
            }
        }
        public void UpdateStats()
        {
            // With no fabrication controller yet, stats are computed statically from the document,
            // module and Data.metalsRequiredByIndex.
            if (fabricationTab != null)
            {
                fabricationTab.UpdateStats();
            }
            else
            {
                FabricationTab.UpdateStatsNow(UIDoc, Fabricator, Data.metalsRequiredByIndex);
            }
        }
        public void ChangedWorking(bool obj)
        {
            // The class is on exactly while IsWorking equals 1.
            UIDoc.rootVisualElement.GetRoot().ToggleInClassListIfNew("fabricator-state__working", Fabricator.IsWorking == 1);
            Refresh(false);
        }
        public void OnEnterUI()
        {
            // A 0.1 second double-click window applies while the terminal has focus; OnLeaveUI
            // resets it to 0 and removes the same three listeners, so both must change together.
            UIInput.DoubleClickTime = 0.1f;
            UIInput.ClickedButtonOne.AddListener(ClickedPrimaryButton);
            UIInput.ClickedButtonTwo.AddListener(CloseUI);
            UIInput.DoubleClicked.AddListener(ClickedPrimaryButton);
        }
        public void OnLeaveUI()
        {
            UIInput.DoubleClickTime = 0f;
            UIInput.ClickedButtonOne.RemoveListener(ClickedPrimaryButton);
            UIInput.ClickedButtonTwo.RemoveListener(CloseUI);
            UIInput.DoubleClicked.RemoveListener(ClickedPrimaryButton);
        }
        public void OnNext(InputAction.CallbackContext a)
        {
            // Next steps by -1 and Prev by +1.
            InputDirection(-1);
        }
        public void OnPrev(InputAction.CallbackContext a)
        {
            InputDirection(1);
        }
    }
}
