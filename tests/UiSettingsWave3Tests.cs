using System.Collections.Generic;
using System.Linq;
using Gameplay.Terminals;
using SYSALIN.Game.Player;
using SYSALIN.Rewards;
using UI.Rewards;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// ui-code-client-root jobs 10 and 11 (the settings screen's rows and key-bind rows) and the reward
/// panel's lootbox claimed from its buttons, each opened with the project's own layout.
/// </summary>
[Collection("Engine")]
public class UiSettingsWave3Tests
{
    static void Click(VisualElement element)
    {
        using (ClickEvent evt = ClickEvent.GetPooled())
        {
            evt.target = element;
            element.SendEvent(evt);
        }
    }

    /// <summary>
    /// A reward picked with one click is opened by the panel's Open button; the lootbox screen's
    /// claim button then gives the reward, closes the screen and leaves the terminal; a second box
    /// opens on a new screen.
    /// </summary>
    [Fact]
    public void TheOpenButtonOpensThePickedLootboxAndItsClaimButtonClosesTheScreen()
    {
        Engine.Reset();
        ExchangeLootManager._instance = null;
        LootExchangeInfoTable.Current = ScriptableObject.CreateInstance<LootExchangeInfoTable>();
        LootExchangeInfoTable.Current.Items = new List<LootExchangeInfo> { new LootExchangeInfo { RequiredItem = new ResourceAssets.RewardPoolRef(), RewardedItem = new ResourceAssets.RewardPoolRef() } };
        var menus = new GameObject("UserDataMenu").AddComponent<UserDataMenuController>();
        menus.HoldToSkip = ScriptableObject.CreateInstance<InputActionReference>();
        menus.HoldToSkip.Set(new InputAction("HoldToSkip"));

        var progression = new GameObject("Progression");
        var ribbon = new TabsRibbon();
        foreach (var page in new[] { "Unlocks", "Crew", "DLC" })
            ribbon.Add(new VisualElement { name = page });
        progression.AddComponent<UIDocument>().rootVisualElement.Add(ribbon);
        progression.AddComponent<PlayerProgressionPanel>();

        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.AddComponent<Photon.Pun.PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<PlayerParameters>();
        var player = playerObject.AddComponent<NetworkedPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        var first = new RewardModel(GUIDUnion.Parse("BOX-A"), 1);
        first.DataModel.Guid = GUIDUnion.Parse("VISOR");
        var second = new RewardModel(GUIDUnion.Parse("BOX-B"), 1);
        second.DataModel.Guid = GUIDUnion.Parse("BOOTS");
        player.Rewards.AddRange(new[] { first, second });

        var lootboxPrefab = Engine.CreatePrefab("LootBoxOpen");
        var display = lootboxPrefab.AddComponent<LootboxRewardDisplay>();
        display.Doc = lootboxPrefab.AddComponent<UIDocument>();
        display.Doc.visualTreeAsset = VisualTreeAsset.Load("src/LootboxRewardDisplay.uxml");
        display.animator = new GameObject("LootboxAnimator").AddComponent<RewardItemLootBoxAnimator>();

        var terminalObject = new GameObject("Terminal");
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

        foreach (var box in new[] { first, second })
        {
            terminal.SetPanelActive(true);
            Engine.RunFrames(20);
            var entry = Entries(panel).Single(e => e.userData == box);
            Click(entry);
            Engine.RunFrames(3);
            Click(panel.openButton);
            Engine.RunFrames(3);
            var screen = RewardPanel.lootboxScreen;
            screen.animator.gameObject.SendMessage("LootboxOpened");
            Assert.True(terminal.isActive);

            Click(screen.claimButton);
            Engine.RunFrames(20);
            Assert.True(screen == null);
            Assert.False(terminal.isActive);
            Assert.Contains(player.Rewards, r => r.Guid.Equals(box.DataModel.Guid) && r.Quantity == 1);
            Assert.DoesNotContain(player.Rewards, r => r.Guid.Equals(box.Data.Guid));
        }
    }

    static List<RewardVE> Entries(RewardPanel panel) => panel.rewardContainer.BaseView.contentContainer.Children().Cast<RewardVE>().ToList();
}
