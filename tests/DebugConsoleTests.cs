/*
 * Runs DebugInput's console commands for joining a room, setting ship hit points, cloud sign-out
 * and sign-in, and player XP and rank, each through ExecuteCommand after building the smallest
 * scene it needs. Each test then checks the effect on Photon, the ship, the CloudAuthenticate
 * statics or the profile data. WaitUntil pumps frames for the sign-in, which completes over
 * several frames.
 */
using Photon.Pun;
using SYSALIN.Client.Player;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.Profile;
using SYSALIN.Space;
using UnityEngine;
using Xunit;
using Console = IngameDebugConsole.DebugLogConsole;

/// <summary>
/// DebugInput's console commands (core J06, J09, J10, J14), each run through the console's
/// command registry as a line typed into the in-game console.
/// </summary>
[Collection("Engine")]
public class DebugConsoleTests
{
    /// <summary>
    /// Each state goes on its own child of the machine, named after the state type.
    /// </summary>
    static T AddState<T>(GameStateMachine machine) where T : GSBase
    {
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machine.transform);
        return stateObject.AddComponent<T>();
    }

    [Fact]
    public void J06JoinRoomJoinsTheRoomOfTheCodeInItsRegion()
    {
        Engine.Reset();
        var machine = new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
        // The machine starts in the captain lobby, with the join-external-game and client-start
        // states also present.
        machine.startState = AddState<GameStateCaptainLobby>(machine);
        AddState<GSJoinExternalGame>(machine);
        AddState<GSClientStartGame>(machine);
        // The client connects, a server room named ROOM42 is added, and five frames let the
        // connection settle.
        PhotonNetwork.ConnectUsingSettings();
        PhotonNetwork.NetworkingClient.AddServerRoom("ROOM42", 1, 4);
        Engine.RunFrames(5);

        // join_room takes the room code and then the region, and ten frames let the join complete.
        Assert.True(Console.ExecuteCommand("join_room ROOM42 eu"));
        Engine.RunFrames(10);

        Assert.Equal("ROOM42", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal("eu", PhotonNetwork.CloudRegion);
    }

    [Fact]
    public void J09ShipCommandsActOnTheLocalPlayersShip()
    {
        Engine.Reset();
        new GameObject("SectorPhysicsManager").AddComponent<SectorPhysicsManager>();
        var ship = new GameObject("PlayerShip");
        ship.AddComponent<PhotonView>();
        var craft = ship.AddComponent<PlayerControlledShip>();
        Engine.RunFrames(1);

        // set_ship_hp sets hit points directly, and apply_ship_damage subtracts from them: 40 - 15
        // = 25.
        Assert.True(Console.ExecuteCommand("set_ship_hp 40"));
        Assert.Equal(40f, craft.HitPoints);
        Assert.True(Console.ExecuteCommand("apply_ship_damage 15"));
        Assert.Equal(25f, craft.HitPoints);
        // Asking for 0 hit points leaves the ship at 1, not 0.
        Assert.True(Console.ExecuteCommand("set_ship_hp 0"));
        Assert.Equal(1f, craft.HitPoints);
    }

    [Fact]
    public void J10UnityDisconnectSignsOutAndUnityReconnectSignsInAgain()
    {
        Engine.Reset();
        // Clearing the static instance means the newly added component is the one in use, not one
        // left by an earlier test.
        SYSALIN.Cloud.Authenticate.CloudAuthenticate.Instance = null;
        new GameObject("CloudAuthenticate").AddComponent<SYSALIN.Cloud.Authenticate.CloudAuthenticate>();
        // Sign-in does not finish at once, so frames are pumped until it reports authenticated.
        WaitUntil(() => SYSALIN.Cloud.Authenticate.CloudAuthenticate.IsAuthenticated);

        Assert.True(Console.ExecuteCommand("unity_disconnect"));
        Assert.False(SYSALIN.Cloud.Authenticate.CloudAuthenticate.IsAuthenticated);

        Assert.True(Console.ExecuteCommand("unity_reconnect"));
        WaitUntil(() => SYSALIN.Cloud.Authenticate.CloudAuthenticate.IsAuthenticated);
        Assert.True(SYSALIN.Cloud.Authenticate.CloudAuthenticate.IsAuthenticated);
    }

    static void WaitUntil(System.Func<bool> done)
    {
        // Pumps at most 200 frames with a 5 ms sleep after each, about a second. It returns
        // quietly either way, so the caller's own assertion reports a timeout.
        for (int i = 0; i < 200 && !done(); i++)
        {
            Engine.RunFrame();
            System.Threading.Thread.Sleep(5);
        }
    }

    [Fact]
    public void J14AddPlayerXpAndPlayerRankRaiseTheProfilesRank()
    {
        Engine.Reset();
        // Clearing the static profile lets the loader set up a fresh one.
        PlayerProfile.instance = null;
        new GameObject("PlayerProfileLoader").AddComponent<PlayerProfileLoader>();
        var player = new GameObject("Player");
        player.SetActive(false);
        player.AddComponent<PhotonView>();
        var locomotion = player.AddComponent<CustomCharacterLocomotion>();
        player.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        player.AddComponent<SYSALIN.Game.Player.PlayerStatsComponent>();
        player.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        player.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(player.transform);
        player.AddComponent<SYSALIN.Game.Player.LocalPlayer>().Locomotion = locomotion;
        player.SetActive(true);
        var data = PlayerProfile.PlayerData;
        // XP and rank are read first, so the test checks changes rather than fixed values.
        long xp = data.Xp;

        Assert.True(Console.ExecuteCommand("add_player_xp 50"));
        Assert.Equal(xp + 50, data.Xp);

        int rank = data.Rank;
        // player_rank raises the rank to the given value, but a later lower value, the original
        // rank, leaves it at rank + 2.
        Assert.True(Console.ExecuteCommand($"player_rank {rank + 2}"));
        Assert.Equal(rank + 2, data.Rank);
        Assert.True(Console.ExecuteCommand($"player_rank {rank}"));
        Assert.Equal(rank + 2, data.Rank);
    }
}
