/*
 * Drives SYSALIN core behaviours end to end through the entries the game itself uses, and checks
 * the state each one leaves: a failed quest ending the session, the tally screen after that loss,
 * host blocking on the room list, the cloud profile round trip, emote and colour properties
 * reaching the room and characters, and session telemetry. Most tests reuse CoreStartJobsTests'
 * private scene builder through reflection, then advance the engine with Engine.RunFrames. The
 * others reset the engine and build only the profile loader and services they need.
 * PlayerProfile.instance, AnalyticsManager and PlatformMC are static and shared, so tests reset
 * them before use or restore them in finally, and the Engine collection keeps these tests from
 * running in parallel.
 */
using System;
using System.Reflection;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Client;
using SYSALIN.Cloud;
using SYSALIN.Client.UserData;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Profile;
using SYSALIN.Utils;
using UnityEngine;
using Xunit;

/// <summary>
/// SYSALIN core's jobs that the earlier work left part-way, each from its entry.
/// </summary>
[Collection("Engine")]
public class CoreLeftoverTests
{
    /// <summary>The start scene as CoreStartJobsTests builds it.</summary>
    static GameStateMachine CreateStartScene()
    {
        // Reflection reaches the private static builder so both test classes start from the same
        // scene. If that method is renamed or gains parameters, GetMethod returns null and Invoke
        // throws NullReferenceException here.
        var create = typeof(CoreStartJobsTests).GetMethod("CreateStartScene", BindingFlags.NonPublic | BindingFlags.Static);
        return (GameStateMachine)create.Invoke(null, null);
    }

    [Fact]
    public void J05TheScenarioEndingTheGameInDefeatEndsTheSessionWithTheShipDestroyed()
    {
        var machine = CreateStartScene();
        // 120 frames is the budget this test gives the start to pass through loading and intro;
        // the assert checks that GSIngame was reached before the failure is raised.
        Engine.RunFrames(120);
        Assert.True(machine.IsInState<GSIngame>());
        // Captured before the session ends, because the assertions read this object after the
        // machine has moved on.
        var session = ClientState.GameSession;

        // Runs the scenario FailQuest action directly with an empty classifier context; two frames
        // then let the state machine react.
        new SYSALIN.Game.Scenarios.Actions.FailQuest().Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        Engine.RunFrames(2);

        Assert.True(machine.IsInState<GSEndSession>());
        // A failed quest is reported as EndReason.SHIP_DESTROYED, and the captured session itself
        // records ClientGameState.Failure.
        Assert.Equal(EndReason.SHIP_DESTROYED, machine.GetState<GSEndSession>().Results.EndReason);
        Assert.Equal(ClientGameState.Failure, session.SuccessOrFailState);
    }

    [Fact]
    public void J16ARoomIsHiddenWhenItsHostIsOnTheBlockListOrUnknown()
    {
        // Builds only the profile loader and Services. Two frames run after the loader is added
        // and ten after Services, before any block check is made.
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        Engine.RunFrames(2);
        new GameObject("Services").AddComponent<SYSALIN.Services>();
        Engine.RunFrames(10);
        // The host's PlayFab id, platform name and platform id travel in the room's custom
        // properties; room R2 below carries no properties at all.
        var hosted = new Photon.Realtime.RoomInfo("R1", new ExitGames.Client.Photon.Hashtable
        {
            { CloneStarConstants.RP_HOST_PLAYFAB_ID, "PF2" },
            { CloneStarConstants.RP_HOST_PLATFORM_NAME, "Windows" },
            { CloneStarConstants.RP_HOST_PLATFORM_ID, "S2" },
        });
        try
        {
            // IsHostBlocked returns a task and .Result waits on it. A known host not on the list
            // is shown, while R2, whose host cannot be identified, counts as blocked.
            Assert.False(PhotonUtil.IsHostBlocked(hosted).Result);
            Assert.True(PhotonUtil.IsHostBlocked(new Photon.Realtime.RoomInfo("R2", null)).Result);

            // Blocking by PlayFab id alone is enough to hide the room on the next check; the
            // platform fields are left default.
            PlayerProfile.BlockList.BlockPlayer(new BlockedPlayerEntry("PF2", default, default, "Bob", DateTime.UtcNow));
            Assert.True(PhotonUtil.IsHostBlocked(hosted).Result);
        }
        finally
        {
            // In finally, so PlatformMC.Install(null) runs even when an assertion throws.
            PlatformMC.Install(null);
        }
    }

    /// <summary>
    /// Signs in with a local profile holding the given tokens, writes it to the cloud, and loads
    /// it back as the cloud profile; an emote container lists the "EMOTE-CLOUD-SALUTE" emote.
    /// </summary>
    static CloudLocalProfile LoadCloudProfile(int tokens, out EmoteContainer emotes)
    {
        Engine.Reset();
        PlayerProfile.instance = null;
        PlayerProfileLoader.ResetProfile();
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        Engine.RunFrames(2);
        // Tokens are set on the local profile before it is written, so the loaded cloud profile
        // can be compared against this value.
        PlayerProfile.instance.Profile.Tokens = tokens;
        CloudProfileWriter.WriteProfile(PlayerProfile.instance);
        // The container is created in memory with category Emote. The emote is registered under
        // its name, which callers turn into its id with GUIDUnion.Parse.
        emotes = ScriptableObject.CreateInstance<EmoteContainer>();
        emotes.category = IUnlockableDataContainer.EUnlockCategory.Emote;
        var wave = ScriptableObject.CreateInstance<Emote>();
        wave.name = "EMOTE-CLOUD-SALUTE";
        emotes.TryRegisterAsset(wave);

        // Login(true) is followed by polling for up to 100 frames until PlayerProfile.instance
        // becomes a CloudLocalProfile, stopping early once it does; Assert.IsType fails the caller
        // if that never happens.
        PlayFabPlayerManager.Login(true);
        for (int i = 0; i < 100 && !(PlayerProfile.instance is CloudLocalProfile); i++)
        {
            Engine.RunFrame();
        }
        return Assert.IsType<CloudLocalProfile>(PlayerProfile.instance);
    }

    [Fact]
    public void J12TheCloudProfileLoadsTheSavedSectionsAndUploadsANewUnlock()
    {
        // The 7 tokens written before login must come back on the loaded profile.
        LoadCloudProfile(7, out var emotes);
        Assert.Equal(7, PlayerProfile.PlayerData.Tokens);
        var wave = GUIDUnion.Parse("EMOTE-CLOUD-SALUTE");

        // The unlock is added on the live cloud profile; finding it in a fresh cloud read shows
        // that it was uploaded, not only kept locally.
        PlayerProfile.Unlocks.AddItem(emotes, wave);
        var read = CloudProfileReader.GetProfile();
        // The read completes asynchronously, so frames run until the task finishes or 100 frames
        // pass.
        for (int i = 0; i < 100 && !read.IsCompleted; i++)
        {
            Engine.RunFrame();
        }

        Assert.True(read.Result.UnlockedItems.HasItem(emotes, wave));
    }

    [Fact]
    public void J12AShipLoadoutRemovedFromTheCloudProfileIsNotReadBack()
    {
        var profile = LoadCloudProfile(0, out _);
        // Two frames follow both the creation and the removal, so each change has time to reach
        // the cloud. An empty list from LoadShipLoadouts then shows that the removal was written,
        // not only the creation.
        profile.ShipLoadouts.CreateNewLoadout(new ShipLoadoutProfile(new ShipLoadoutDescription("Raider")));
        Engine.RunFrames(2);

        profile.ShipLoadouts.RemoveLoadout("Raider");
        Engine.RunFrames(2);
        var read = CloudProfileReader.LoadShipLoadouts();
        for (int i = 0; i < 100 && !read.IsCompleted; i++)
        {
            Engine.RunFrame();
        }

        Assert.Empty(read.Result.Loadouts);
    }

    [Fact]
    public void J13AnEmoteChosenOnTheCloudProfileIsShownToTheRoom()
    {
        LoadCloudProfile(0, out var emotes);
        var wave = GUIDUnion.Parse("EMOTE-CLOUD-SALUTE");

        // Selecting the emote on the loaded cloud profile must publish it on the local Photon
        // player, keyed by the category name "Emote".
        PlayerProfile.Loadout.SetLoadoutItemForContainer(emotes, wave);

        Assert.Equal(wave, PhotonNetwork.LocalPlayer.CustomProperties[IUnlockableDataContainer.EUnlockCategory.Emote.ToString()]);
    }

    [Fact]
    public void J17APlayersColourChosenByItsIdReachesThatPlayersCharacter()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var other = new Photon.Realtime.Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(other);
        var character = new GameObject("BobCharacter");
        // The character stays inactive while its renderer and player are assigned, then is
        // activated, so activation runs with both already set.
        character.SetActive(false);
        var custom = character.AddComponent<SYSALIN.Client.Player.PlayerCharacterCustomization>();
        custom.armRenderer = new GameObject("Arm").AddComponent<SkinnedMeshRenderer>();
        custom.SetPlayer(other);
        character.SetActive(true);
        Engine.RunFrames(2);
        var red = ScriptableObject.CreateInstance<ColorSchemeCosmetic>();
        red.name = "COLOR-SCHEME-CORE-RED";
        red.primary = Color.red;
        // The colour is registered in an UnlockContainer; the player's property carries only the
        // GUIDUnion parsed from the cosmetic's name.
        ScriptableObject.CreateInstance<UnlockContainer>().TryRegisterAsset(red);

        other.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { SYSALIN.Client.PlayerData.PlayerCustomizationKeys.PLAYER_COLOR, GUIDUnion.Parse(red.name) } });
        Engine.RunFrames(2);

        var block = new MaterialPropertyBlock();
        custom.armRenderer.GetPropertyBlock(block);
        // The colour is read back from the arm renderer's MaterialPropertyBlock under
        // ColorSchemeCosmetic.PRIMARY_COLOR.
        Assert.Equal(Color.red, block.GetColor(ColorSchemeCosmetic.PRIMARY_COLOR));
    }

    [Fact]
    public void J04WithDataCollectionAllowedTheStartedSessionIsReported()
    {
        // The profile and PlayFab credentials are cleared so the start has to sign in again.
        PlayerProfile.instance = null;
        PlayFab.PlayFabClientAPI.ForgetAllCredentials();
        var machine = CreateStartScene();
        new GameObject("Main").AddComponent<Main>();
        new GameObject("MenuSystem").AddComponent<MenuSystem>();
        // Collection is switched on before any frames run. It is switched off in finally because
        // AnalyticsManager.Instance outlives this test.
        AnalyticsManager.Instance.AllowDataCollection = true;
        try
        {
            Engine.RunFrames(120);

            Assert.True(machine.IsInState<GSIngame>());
            // The event is looked up in PlayFabLocalAccount's recorded telemetry. Its body must
            // have teamId "0" and a gameSessionID beginning with "Session_".
            Assert.Contains(PlayFab.PlayFabLocalAccount.TelemetryEvents, e => e.EventName == "StartGameSession" && (string)e.Body["teamId"] == "0" && ((string)e.Body["gameSessionID"]).StartsWith("Session_"));
        }
        finally
        {
            AnalyticsManager.Instance.AllowDataCollection = false;
        }
    }

    [Fact]
    public void J05TheTallyScreenShowsTheLocalPlayerAndPlaysTheLossOfTheEndedSession()
    {
        var machine = CreateStartScene();
        Engine.RunFrames(120);
        new SYSALIN.Game.Scenarios.Actions.FailQuest().Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        Engine.RunFrames(2);
        Assert.True(machine.IsInState<GSEndSession>());

        // The tally scene's menu: one slot, one character and its animator.
        var menuObject = new GameObject("TallyMenu");
        // The menu object stays inactive while its fields are wired and is activated only at the
        // end, so activation sees slot, character and animator already set.
        menuObject.SetActive(false);
        var menu = menuObject.AddComponent<SYSALIN.Client.UI.Tally.TallyMenu>();
        var avatar = new GameObject("Avatar");
        // The avatar and the animator start inactive, so the asserts can tell that the menu
        // switched them on.
        avatar.SetActive(false);
        menu.TallyPartySlots = new[] { new SYSALIN.Client.UI.Tally.TallyPartySlot { avatarGameObject = avatar } };
        menu.PlayerCharacterCustmizations = new[] { new GameObject("Character").AddComponent<SYSALIN.Client.Player.PlayerCharacterCustomization>() };
        var animator = new GameObject("CharacterAnimator").AddComponent<Animator>();
        animator.gameObject.SetActive(false);
        menu.PlayerCharacterAnimators = new[] { animator };
        // The name the menu is given for the loss; the final assert reads it back from the
        // animator through GetBool.
        menu.loseTriggerId = "Lose";
        menuObject.SetActive(true);
        Engine.RunFrames(2);

        Assert.True(avatar.activeSelf);
        Assert.True(animator.gameObject.activeSelf);
        Assert.True(animator.GetBool("Lose"));
    }
}
