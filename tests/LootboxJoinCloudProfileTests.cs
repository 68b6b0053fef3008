using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Client;
using SYSALIN.Cloud;
using SYSALIN.Profile;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UI.Matchmaking;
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
public class LootboxJoinCloudProfileTests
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

    /// <summary>
    /// The start scene of CoreStartJobsTests, run into the game.
    /// </summary>
    static GameStateMachine StartIntoTheGame()
    {
        var tests = typeof(CoreStartJobsTests);
        var machine = (GameStateMachine)tests.GetMethod("CreateStartScene", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        tests.GetMethod("RunStartIntoTheGame", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { machine });
        return machine;
    }

    /// <summary>
    /// J06: picking another player's room in the join panel leaves the game, joins that room
    /// through the join state, and the start flow takes the client into the game there, with its
    /// player spawned again.
    /// </summary>
    [Fact]
    public void J06RoomPickedInTheJoinPanelIsJoinedAndTheClientPlaysThere()
    {
        var machine = StartIntoTheGame();
        new GameObject("Game").AddComponent<Client.Game>();
        var root = VisualTreeAsset.Load("src/UI/Matchmaking/MatchMakingJoinPanel.uxml").CloneTree();
        var panel = new MatchMakingJoinPanel(root) { entryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>() };
        panel.Init();
        var lobbyRooms = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        try
        {
            MatchMaker.matchmakingRooms.Clear();
            PhotonNetwork.NetworkingClient.AddServerRoom("ROOM42", 1, 4);
            MatchMaker.matchmakingRooms.Add(new OpponentRoomInfo { RoomUid = "ROOM42", Players = 1, MaxPlayers = 4, IsOpen = true });
            panel.UpdateRooms();
            panel.OnNext(default);
            panel.RoomSelected(panel.MatchList.GetSelectedRoom());
            Assert.True(machine.IsInState<GSJoinExternalGame>());

            Engine.RunFrames(20);

            Assert.Equal("ROOM42", PhotonNetwork.CurrentRoom.Name);
            Assert.True(machine.IsInState<GSIngame>());
            Assert.NotNull(ClientState.LocalPlayer);
            Assert.True(ClientState.LocalPlayerStats.IsPlaying.Value);
        }
        finally
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(lobbyRooms);
        }
    }

    /// <summary>
    /// J06: back at the client's start with no game started (after the tally screen), the start
    /// flow gives up after its load limit and takes the player to the play menu.
    /// </summary>
    [Fact]
    public void J06ClientStartWithNoGameStartedGoesToThePlayMenuAfterItsLoadLimit()
    {
        var machine = StartIntoTheGame();

        GameState.StartClientState();
        Engine.RunFrames(60);
        Assert.True(machine.IsInState<GSClientStartGame>());

        Engine.RunFrames(250);
        Assert.True(machine.IsInState<GameStateCaptainLobby>());
    }

    /// <summary>
    /// J12/J13: once the profile loader has signed the player in, the account's cloud profile takes
    /// over; a perk level set on it is shown to the room as the player's perk levels and written to
    /// the cloud, where the perk loadouts read back hold it.
    /// </summary>
    [Fact]
    public void J12SignedInThePlayerPlaysOnTheCloudProfileWhosePerkLevelsReachTheRoomAndTheCloud()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayFab.PlayFabClientAPI.ForgetAllCredentials();
        var tough = ScriptableObject.CreateInstance<Gameplay.Perks.PerkBuff>();
        tough.name = "PERK-CLOUD-TOUGH";
        ScriptableObject.CreateInstance<PerkBuffContainer>().TryRegisterAsset(tough);
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        for (int i = 0; i < 100 && !(PlayerProfile.instance is CloudLocalProfile); i++)
        {
            Engine.RunFrame();
        }
        Assert.IsType<CloudLocalProfile>(PlayerProfile.instance);
        Assert.Equal(PlayerProfile.GetPlayFabID(), PhotonNetwork.LocalPlayer.CustomProperties[SYSALIN.Utils.ClientNetwork.PlayFabProperty]);

        PlayerProfile.PerkData.SetPerkBuffLevel(tough, 2);

        var published = (int[])PhotonNetwork.LocalPlayer.CustomProperties[CloneStarConstants.PERK_BUFF_LEVELS];
        var guid = tough.assetGuid;
        Assert.Equal(new[] { guid.d0, guid.d1, guid.d2, guid.d3, 2 }, published);
        var read = CloudProfileReader.LoadPerkLoadouts();
        for (int i = 0; i < 100 && !read.IsCompleted; i++)
        {
            Engine.RunFrame();
        }
        Assert.Equal(2, read.Result.Find(loadout => loadout.Index == PlayerProfile.PerkData.ActiveLoudoutIndex).PerkLevels[guid]);
    }

    /// <summary>
    /// J11/J12: quitting the game saves the profile where it came from: the signed-in player's
    /// metric progress is in the cloud once the game has quit.
    /// </summary>
    [Fact]
    public void J12QuittingTheGameSavesTheCloudProfile()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayFab.PlayFabClientAPI.ForgetAllCredentials();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        for (int i = 0; i < 100 && !(PlayerProfile.instance is CloudLocalProfile); i++)
        {
            Engine.RunFrame();
        }
        var metric = GUIDUnion.Parse("METRIC-CLOUD-JUMPS");
        PlayerProfile.instance.Metrics.SubmitProgress(metric, 4);

        Application.Quit();

        var read = CloudProfileReader.LoadMetrics();
        for (int i = 0; i < 100 && !read.IsCompleted; i++)
        {
            Engine.RunFrame();
        }
        Assert.Equal(4, read.Result.GetProgress(metric));
    }

    /// <summary>
    /// J16: a player blocked on the cloud profile is on the block list the cloud holds; unblocked,
    /// the cloud's list is empty again.
    /// </summary>
    [Fact]
    public void J16APlayerBlockedOnTheCloudProfileIsOnTheCloudsBlockListUntilUnblocked()
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayFab.PlayFabClientAPI.ForgetAllCredentials();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        for (int i = 0; i < 100 && !(PlayerProfile.instance is CloudLocalProfile); i++)
        {
            Engine.RunFrame();
        }

        PlayerProfile.BlockList.BlockPlayer(new BlockedPlayerEntry("PF-GRIEFER", default, default, "Griefer", System.DateTime.UtcNow));
        Assert.Equal(new[] { "PF-GRIEFER" }, ReadCloudBlockList().GetAllBlockedPlayers().Select(entry => entry.PlayFabID));

        PlayerProfile.BlockList.UnblockPlayer("PF-GRIEFER", default, default);
        Assert.Empty(ReadCloudBlockList().GetAllBlockedPlayers());
    }

    static PlayerBlockListData ReadCloudBlockList()
    {
        var read = CloudProfileReader.LoadPlayerBlockList();
        for (int i = 0; i < 100 && !read.IsCompleted; i++)
        {
            Engine.RunFrame();
        }
        return read.Result;
    }
}
