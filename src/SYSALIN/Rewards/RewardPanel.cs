/*
 * Drives the rewards terminal screen. Start finds its UI Toolkit elements, waits for the local
 * networked player, then subscribes so the grid of the player's rewards is rebuilt, filtered by
 * the progression panel's active tab, whenever the terminal opens or the reward list changes.
 * Selecting an entry marks it and enables the open button, and Claim then runs a claim flow chosen
 * by the same tab. Rebuilding, selection and double-click claims are all deferred through the
 * container's scheduler rather than run at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Ship;
using Gameplay.Terminals;
using UI;
using UI.Core;
using UI.Rewards;
using Unity.Profiling;
using UnityEngine;
using UnityEngine.UIElements;
using Random = UnityEngine.Random;

namespace SYSALIN.Rewards
{
    public partial class RewardPanel : MonoBehaviour
    {
        [SerializeField]
        public Gameplay.Terminals.TerminalScreen terminal;

        /// <summary>
        /// USS class put on the selected entry; RewardSelected moves it, so at most one entry
        /// carries it.
        /// </summary>
        public const string SELECT_STYLE = "item--selected";

        public UIDocument doc;
        public VisualElement container;
        
        [SerializeField]
        public VisualTreeAsset exchangeEntryPrefab;
        
        public GridScrollView rewardContainer;
        public Button openButton;
        public Button nothingButton;
        public RewardVE selectedReward;
        public RewardVE socket;
        public GameObject LootBoxOpenPrefab;
        /// <summary>
        /// Static, so all panels share one lootbox display, created from LootBoxOpenPrefab on the
        /// first tab 0 claim.
        /// </summary>
        public static LootboxRewardDisplay lootboxScreen;
        public ExchangePanel exchangePanel;

        public SYSALIN.Network.AutoUnsubscribeCollection _listeners;
        
        public void Awake()
        {
            // Created in Awake so the collection exists before Start subscribes and before
            // OnDestroy unsubscribes.
            _listeners = new SYSALIN.Network.AutoUnsubscribeCollection();
        }
        
        public IEnumerator Start()
        {
            doc = GetComponent<UIDocument>();
            container = doc.rootVisualElement.Q<VisualElement>("Container");
            rewardContainer = container.Q<GridScrollView>("RewardContainer");
            openButton = container.Q<Button>("OpenButton");
            nothingButton = container.Q<Button>("NothingButton");
            socket = container.Q<RewardVE>("RewardSocket");
            openButton.clicked += Claim;
            // Grid clicks pass the clicked item on as the new selection; the index is not used.
            rewardContainer.itemClicked += (index, item) => RewardSelected((RewardVE)item);
            exchangePanel = new ExchangePanel { _entryPrefab = exchangeEntryPrefab, _root = container.Q("ExchangePanel"), _entryContainer = container.Q("ExchangeContainer") };
            
            var dlc = container.Q<TabsRibbon>("dlc_tab");
            // Any click on the DLC ribbon sets tab 0 active, with false as the second argument.
            dlc.RegisterCallback<ClickEvent>((evt) =>
            {
                dlc.SetActiveTab(0, false);
            });
            
            PlayerProgressionPanel.Instance.RegisterForInteractive(container);

            SYSALIN.Game.Player.NetworkedPlayer localPlayer = null;
            // Waits until the local networked player instance is available; the subscriptions
            // below need it.
            yield return SYSALIN.Game.Player.NetworkedPlayer.LocalPlayerInstanceCo(player => localPlayer = player);
            
            _listeners.Add(terminal.PanelActive.Subscribe(PanelChanged));
            _listeners.Add(localPlayer.RewardsChanged.Subscribe(RewardsListChanged));

            // Builds the exchange list and selects its first element, so the list must hold at
            // least one entry by now.
            exchangePanel.RewardsChanged();
            exchangePanel.SetSelection(exchangePanel.exchangeList.Elements[0].value);
            exchangePanel.UpdateButtons();
        }

        public void OnDestroy()
        {
            _listeners.Unsubscribe();
        }

        public void UpdateUnseen()
        {
            CGGameManager.TutorialNotificationManager.RemoveNotification("clawbee_reward");
            PlayerProgressionPanel.Instance.progressData.ClearUnseenRewards();
        }

        public void PanelChanged(bool obj)
        {
            // False means the panel closed: unseen markers are cleared and nothing is rebuilt.
            if (!obj)
            {
                UpdateUnseen();
                return;
            }

            // Opening clears the selection before scheduling a rebuild.
            selectedReward = null;
            RewardsListChanged();
            susu_focus_this_panel_on_open();
        }

        public void RewardsListChanged()
        {
            // Deferred 100 ms on the container's scheduler; each call schedules its own Populate.
            container.schedule.Execute(Populate).ExecuteLater(100L);
        }

        public void Populate()
        {
            // Clean up from previous call; no-op first time
            rewardContainer.BaseView.Clear();
            // Clearing the view and focus first drops entries from the previous list before the
            // new one is bound.
            rewardContainer.ResetFocus();
            rewardContainer.SetFlags(initial_focus: false, remove_selection: true);

            // Filter list based on current reward category
            List<RewardModel> filteredCollection = null;
            rewardContainer.name = "RewardList";
            // Tab 0 keeps rewards with an Unlock or None category or no category at all; tab 1
            // keeps CrewUnlock rewards or those whose player object is active in editor only, but
            // that check sits inside Any, so a reward with no categories never reaches tab 1; tab
            // 2 keeps DlcUnlock. Any other tab leaves the list null, and a reward matching two
            // tabs appears in both.
            switch (PlayerProgressionPanel.Instance.ribbon.activeTab)
            {
                case 0:
                {
                    filteredCollection = PlayerProgressionPanel.Instance.localPlayer.Rewards
                        .Where(reward => reward.DataModel.categories.Any(
                                             category => category == RewardCategory.Unlock || category == RewardCategory.None) ||
                                         reward.DataModel.categories.Count == 0).ToList();
                    rewardContainer.name = "RewardList Unlock";
                    break;
                }

                case 1:
                {
                    filteredCollection = PlayerProgressionPanel.Instance.localPlayer.Rewards
                        .Where(reward => reward.DataModel.categories.Any(category =>
                            category == RewardCategory.CrewUnlock || SYSALIN.Objects.ObjectData.Instance.objectDataDic.TryGetValue(reward.Data.mContent.PlayerObjectReward.PlayerObject, out var obj) && obj.onlyActiveInEditor)).ToList();
                    rewardContainer.name = "RewardList Crew";
                    break;
                }
                case 2:
                {
                    filteredCollection = PlayerProgressionPanel.Instance.localPlayer.Rewards
                        .Where(reward => reward.DataModel.categories.Any(category => category == RewardCategory.DlcUnlock)).ToList();
                    rewardContainer.name = "RewardList DLC";
                    break;
                }
            }

            // Add more event listeners when the container is resized or changes state
            rewardContainer.BaseView.RegisterCallback<KeyDownEvent>(UI.Input.InputManager.NavigateGridWith);
            rewardContainer.BaseView.RegisterCallback<GeometryChangedEvent>(rewardContainer.OnContainerRecalculated);
            rewardContainer.Focus();
            
            // Populate a VE for each entry
            rewardContainer.makeGridItem = MakeRewardEntry;
            rewardContainer.bindGridItem = (item, index) =>
            {
                RewardVE ve = (RewardVE)item;
                // The RewardModel is stored in userData, which Claim later reads back from the
                // selected entry.
                var reward = (RewardModel)(ve.userData = filteredCollection[index]);
                var name = reward.DataModel.name;
                ve.ItemName = name;

                // The class is set or removed on every bind, so an entry bound again gets the
                // state of its current reward.
                if (reward.PlayerObjectActiveInEditorOnly) ve.AddToClassList("crew");
                else ve.RemoveFromClassList("crew");

                ve.icon.style.backgroundImage = global::UI.AssetHelper.GetSprite(reward.DataModel.RewardIcon);
                ve.ApplyOverride();
            };

            // The source is assigned after the bind callback is set; the call after it passes null
            // to RewardSelected, which clears the selection and disables the open button.
            rewardContainer.gridItemsSource = filteredCollection;

            // Refresh openButton UI
            RewardSelected(default);
        }

        public VisualElement MakeRewardEntry()
        {
            RewardVE ve = new RewardVE();
            // A 25% flex basis fits four entries to a row.
            ve.style.flexBasis = new StyleLength(new Length(25.0f, LengthUnit.Percent));
            ve.style.height = new StyleLength(new Length(100.0f, LengthUnit.Percent));
            ve.icon.style.backgroundImage = null;
            ve.ItemName = "";
            
            // Demo players get no pointer or click handlers, so entries cannot be selected or
            // claimed with the mouse.
            if (!PlayerProgressionPanel.Instance.localPlayer.IsDemoPlayer)
            {
                ve.RegisterCallback<PointerDownEvent>(evt =>
                {
                    rewardContainer.SetSelection(rewardContainer.indexOf(ve));
                });

                ve.RegisterCallback<ClickEvent>(evt =>
                {
                    // Only a double click claims; a single press just moves the grid selection. The
                    // claim waits for the selection, which RewardSelected applies 16 ms later.
                    if (evt.clickCount < 2)
                    {
                        return;
                    }
                    
                    RewardSelected(ve);
                    container.schedule.Execute(Claim).ExecuteLater(16);
                });
            }

            return ve;
        }

        public void RewardSelected(RewardVE ve)
        {
            // Runs 16 ms later: removes the style from the previous entry, marks the new one,
            // enables the open button only when something is selected, and syncs the progression
            // panel with the entry's parent element, or with null.
            container.schedule.Execute(delegate ()
            {
                if (selectedReward != null)
                    selectedReward.RemoveFromClassList(SELECT_STYLE);
                selectedReward = ve;
                if (selectedReward != null)
                    selectedReward.AddToClassList(SELECT_STYLE);

                openButton.SetEnabled(selectedReward != null);

                if (selectedReward != null)
                    PlayerProgressionPanel.Instance.SyncSelectedItem(selectedReward.parent);
                else
                    PlayerProgressionPanel.Instance.SyncSelectedItem(null);
            }).ExecuteLater(16);
        }

        public void Claim()
        {
            // Does nothing without a selection.
            if (selectedReward != null)
            {
                if (PlayerProgressionPanel.Instance.ribbon.activeTab == 0)
                {
                    if (lootboxScreen == null)
                        lootboxScreen = Instantiate(LootBoxOpenPrefab).GetComponent<LootboxRewardDisplay>();
                    // Both callbacks read selectedReward when they run, not when Claim was called.
                    // The first grants the reward, reduces the lootbox count and posts a chat
                    // line; the second closes the terminal.
                    lootboxScreen.OpenLootbox(
                        ((RewardModel)selectedReward.userData).Data.Guid,
                        new List<GUIDUnion>(){ ((RewardModel)selectedReward.userData).DataModel.Guid },
                        () =>
                        {
                            AddLootbox(((RewardModel)selectedReward.userData).Data.Guid, ((RewardModel)selectedReward.userData).DataModel.Guid, lootboxScreen.tokenReimbursementOverrideExp);
                            ChatManager.Instance?.AddChatItem(GUITemplate.GuiTemplateHandleCG.RewardClaimed, ((RewardModel)selectedReward.userData).DataModel.name);
                            rewardContainer.ResetFocus();
                            rewardContainer.SetSelectionByIndex(0);
                        },
                        () =>
                        {
                            this.terminal.SwitchToNone();
                            this.terminal.DeActivate();
                        });
                }
                else if (PlayerProgressionPanel.Instance.ribbon.activeTab == 1)
                {
                    var content = ((RewardModel)selectedReward.userData).Data.mContent.PlayerObjectReward;
                    // Tab 1 unlocks the player content only when it exists, its access is GATCHA
                    // and it is not already UNLOCKED_OWN; the chat message below is posted either
                    // way.
                    if (content.playerContent != null && content.playerContent.Access == GUITemplate.GuiTemplateHandleCG.USER_ACCESS.GATCHA && PlayerProgressionPanel.Instance.localPlayer.GetPlayerContentLockState(content.playerContent) != GUITemplate.GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE.UNLOCKED_OWN)
                    {
                        PlayerProgressionPanel.Instance.localPlayer.UpdatePlayerContentLockState(content.playerContent, GUITemplate.GuiTemplateHandleCG.PLAYER_PLAYERCONTENT_LOCK_STATE.UNLOCKED_OWN);
                    }
                    
                    ChatManager.Instance?.AddChatItem(GUITemplate.GuiTemplateHandleCG.RewardClaimed, ((RewardModel)selectedReward.userData).DataModel.name);
                    
                    rewardContainer.ResetFocus();
                    rewardContainer.SetSelectionByIndex(0);
                }
                
                // Runs after any tab's claim, including tab 2, which has no claim step of its own.
                susu_focus_this_panel_on_open();
            }
        }

        public bool PlayerHasReward(GUIDUnion guid)
        {
            var rewards = PlayerProgressionPanel.Instance.localPlayer.Rewards;
            // The first reward with a matching guid decides the result: true only when its
            // quantity is above zero; no match gives false.
            foreach (var reward in rewards)
            {
                if (reward.Data.Guid.Equals(guid))
                {
                    return reward.Quantity > 0;
                }
            }

            return false;
        }

        public void AddLootbox(GUIDUnion lootbox, GUIDUnion reward, int overrideDuplicateXp = 0)
        {
            PlayerProgressionPanel.Instance.localPlayer.GrantReward(reward, true, overrideDuplicateXp);
            // After granting the reward, the lootbox's count is changed by -1.
            PlayerProgressionPanel.Instance.localPlayer.UpdateRewards(lootbox, -1);
        }

        public void AddReward(RewardModel reward)
        {
            PlayerProgressionPanel.Instance.localPlayer.GrantReward(reward.Data.Guid);
        }

        /// <summary>
        /// Same grant call as in AddLootbox, without the lootbox count change.
        /// </summary>
        public void AddRewardOrCompensate(GUIDUnion reward, int overrideDuplicateXp = 0)
        {
            PlayerProgressionPanel.Instance.localPlayer.GrantReward(reward, true, overrideDuplicateXp);
        }
    }
}
