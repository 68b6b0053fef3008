using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Rewards;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// sysalin-core jobs: the lootbox reveal (J15), joining another game (J06), the cloud profile chain
/// (J12) and the room's perk sync (J13).
/// </summary>
[Collection("Engine")]
public class CoreStartWave3Tests
{
    /// <summary>
    /// J15: the lootbox opens on its reward: the reward view shows the unlock item the reward's id
    /// names, with its rarity.
    /// </summary>
    [Fact]
    public void J15OpenedLootboxRevealsTheRewardWithItsItemsRarity()
    {
        Engine.Reset();
        var visor = ScriptableObject.CreateInstance<ColorSchemeCosmetic>();
        visor.name = "VISOR";
        var unlocks = ScriptableObject.CreateInstance<UnlockContainer>();
        unlocks.TryRegisterAsset(visor);
        unlocks.Get(GUIDUnion.Parse("VISOR")).rarity = RarityType.Epic;

        var menus = new GameObject("UserDataMenu").AddComponent<UserDataMenuController>();
        menus.HoldToSkip = ScriptableObject.CreateInstance<InputActionReference>();
        menus.HoldToSkip.Set(new InputAction("HoldToSkip"));
        var screen = new GameObject("LootBoxOpen");
        screen.SetActive(false);
        var display = screen.AddComponent<LootboxRewardDisplay>();
        display.Doc = screen.AddComponent<UIDocument>();
        display.Doc.visualTreeAsset = VisualTreeAsset.Load("src/LootboxRewardDisplay.uxml");
        display.animator = new GameObject("LootboxAnimator").AddComponent<RewardItemLootBoxAnimator>();
        screen.SetActive(true);
        Engine.RunFrames(2);

        bool opened = false;
        display.OpenLootbox(GUIDUnion.Parse("BOX"), new List<GUIDUnion> { GUIDUnion.Parse("VISOR") }, () => opened = true, null);
        display.animator.gameObject.SendMessage("LootboxOpened");

        Assert.True(opened);
        Assert.Equal(GUIDUnion.Parse("VISOR"), display.rewardVE.RewardModel.Guid);
        Assert.Equal(RarityType.Epic, display.rewardVE.Rarity);
        Assert.Equal("VISOR", display.rewardVE.RewardModel.Value.Name);
    }
}
