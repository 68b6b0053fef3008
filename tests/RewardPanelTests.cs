/*
 * Builds a reward terminal from its UXML documents, a local player holding three rewards, and a
 * lootbox screen prefab. It then claims two lootboxes through the panel's double-click and the
 * lootbox screen's claim button. The first claim adds a new reward; the second finds its reward
 * already held and pays duplicate XP instead. Entries reads the panel's current list, Click sends
 * pooled click events, and Claim chains them with the animation message and the frame steps the
 * screen needs.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Terminals;
using ResourceAssets;
using SYSALIN.Game.Player;
using SYSALIN.Rewards;
using UI.Rewards;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// sysalin-core job 15, rewards: the terminal's reward panel lists the local player's rewards, and a
/// double-click claims one through the lootbox screen.
/// </summary>
[Collection("Engine")]
public class RewardPanelTests
{
    /// <summary>
    /// A claimed lootbox gives its reward and leaves the list; a lootbox whose reward is already held gives
    /// the reward's duplicate XP instead.
    /// </summary>
    [Fact]
    public void AClaimedLootboxUnlocksItsRewardAndLeavesTheListADuplicateGivesXp()
    {
        Engine.Reset();
        // Clears the exchange singleton and installs a fresh exchange table, so nothing from
        // another test carries over.
        ExchangeLootManager._instance = null;
        LootExchangeInfoTable.Current = ScriptableObject.CreateInstance<LootExchangeInfoTable>();
        LootExchangeInfoTable.Current.Items = new List<LootExchangeInfo> { new LootExchangeInfo { RequiredItem = new RewardPoolRef(), RequiredQuantity = 3, RewardedItem = new RewardPoolRef(), RewardedQuantity = 1 } };

        var menus = new GameObject("UserDataMenu").AddComponent<UserDataMenuController>();
        menus.HoldToSkip = ScriptableObject.CreateInstance<InputActionReference>();
        menus.HoldToSkip.Set(new InputAction("HoldToSkip"));

        var progression = new GameObject("Progression");
        progression.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/SYSALIN/Rewards/PlayerProgressionPanel.uxml");
        progression.AddComponent<PlayerProgressionPanel>();

        var playerObject = new GameObject("LocalPlayer");
        // Inactive until its locomotion is assigned.
        playerObject.SetActive(false);
        playerObject.AddComponent<Photon.Pun.PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<PlayerParameters>();
        var player = playerObject.AddComponent<NetworkedPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        // The held helmet reward is a crew unlock whose duplicate pays 40 XP.
        var held = new RewardModel(GUIDUnion.Parse("HELMET"), 1);
        held.DataModel.categories.Add(RewardCategory.CrewUnlock);
        held.Costs.DuplicateReward.Value.Amount = 40;
        var newBox = new RewardModel(GUIDUnion.Parse("BOX-NEW"), 1);
        // Each box names the reward it opens in its DataModel guid: the new box a visor, the
        // duplicate box the helmet that is already held.
        newBox.DataModel.Guid = GUIDUnion.Parse("VISOR");
        var duplicateBox = new RewardModel(GUIDUnion.Parse("BOX-DUP"), 1);
        duplicateBox.DataModel.Guid = GUIDUnion.Parse("HELMET");
        player.Rewards.AddRange(new[] { held, newBox, duplicateBox });

        var lootboxPrefab = Engine.CreatePrefab("LootBoxOpen");
        var display = lootboxPrefab.AddComponent<LootboxRewardDisplay>();
        display.Doc = lootboxPrefab.AddComponent<UIDocument>();
        display.Doc.visualTreeAsset = VisualTreeAsset.Load("src/LootboxRewardDisplay.uxml");
        display.animator = new GameObject("LootboxAnimator").AddComponent<RewardItemLootBoxAnimator>();

        var terminalObject = new GameObject("Terminal");
        // The terminal stays inactive until the panel's references are set.
        terminalObject.SetActive(false);
        var go = new GameObject("RewardPanel");
        go.transform.SetParent(terminalObject.transform);
        terminalObject.AddComponent<UI.Core.Audio.UIAudioProvider>();
        var terminal = terminalObject.AddComponent<TerminalScreen>();
        terminal.virtualCamera = terminalObject.AddComponent<Cinemachine.CinemachineVirtualCamera>();
        terminal.interactClicker = terminalObject.AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        go.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/SYSALIN/Rewards/RewardPanel.uxml");
        var panel = go.AddComponent<RewardPanel>();
        panel.terminal = terminal;
        panel.LootBoxOpenPrefab = lootboxPrefab;
        panel.exchangeEntryPrefab = VisualTreeAsset.Load("src/ExchangeEntry.uxml");
        terminalObject.SetActive(true);
        Engine.RunFrames(3);

        // Opening the panel lists only the two boxes, not the held reward.
        terminal.SetPanelActive(true);
        Engine.RunFrames(20);
        Assert.Equal(new[] { newBox, duplicateBox }, Entries(panel).Select(e => e.userData));

        // Claiming the new box adds the visor, and BOX-NEW leaves both the list and the rewards
        // with a positive quantity.
        Claim(panel, 0);
        Assert.Equal(new[] { "BOX-DUP", "HELMET", "VISOR" }, player.Rewards.Where(r => r.Quantity > 0).Select(r => r.Guid.ToString()).OrderBy(s => s));
        Assert.DoesNotContain(newBox, Entries(panel).Select(e => e.userData));
        Assert.Equal(0, player.CompensationXp);
        Assert.False(RewardPanel.lootboxScreen.duplicate);

        // The panel is reopened so its list is rebuilt before the duplicate box's entry is found
        // by its userData.
        terminal.SetPanelActive(true);
        Engine.RunFrames(20);
        Claim(panel, Entries(panel).FindIndex(e => e.userData == duplicateBox));
        // The helmet is already held, so the box pays its 40 XP, leaves the helmet at quantity 1,
        // and is removed from the player's rewards.
        Assert.Equal(40, player.CompensationXp);
        Assert.True(RewardPanel.lootboxScreen.duplicate);
        Assert.Equal(1, held.Quantity);
        Assert.DoesNotContain(player.Rewards, r => r.Guid.ToString() == "BOX-DUP");
        Assert.DoesNotContain(duplicateBox, Entries(panel).Select(e => e.userData));
    }

    /// <summary>
    /// Sends a pooled ClickEvent with the given click count to the element. A count of 2 is the
    /// double-click the panel acts on, and the using block releases the event when done.
    /// </summary>
    static void Click(VisualElement element, int count = 1)
    {
        using (ClickEvent evt = ClickEvent.GetPooled(Vector2.zero, 0, count))
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    /// <summary>
    /// The rewards shown in the panel's scroll container, in display order, as RewardVE entries.
    /// </summary>
    static List<RewardVE> Entries(RewardPanel panel) => panel.rewardContainer.BaseView.contentContainer.Children().Cast<RewardVE>().ToList();

    /// <summary>
    /// Double-clicks the entry, plays the lootbox's opening to its end as the animation's event does, and
    /// clicks the lootbox screen's claim button.
    /// </summary>
    static void Claim(RewardPanel panel, int index)
    {
        Click(Entries(panel)[index], 2);
        Engine.RunFrames(5);
        RewardPanel.lootboxScreen.animator.gameObject.SendMessage("LootboxOpened");
        Click(RewardPanel.lootboxScreen.claimButton);
        Engine.RunFrames(20);
    }
}
