/*
 * Runs the game's state machine from its start state through the full opening flow and through
 * single rules. These rules are which state is enabled, exact-type lookups, the timed intro,
 * pausing and the licence gate. States are components on children of the machine object, added by
 * a helper. The tests switch states directly with ChangeState, by type with TransitionIfValid, or
 * let startState and frames drive them. They follow the result through OnStateChanged or
 * IsInState. The opening-flow test also builds every scene object the in-game state touches and a
 * player prefab so the local player can spawn.
 */
using System;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Client;
using SYSALIN.Game;
using Config = SYSALIN.Game.Player.Config;
using LocalPlayer = SYSALIN.Game.Player.LocalPlayer;
using PlayerParameters = SYSALIN.Game.Player.PlayerParameters;
using SpawnSystem = SYSALIN.Game.Player.SpawnSystem;
using SYSALIN.GameLoopStateMachine.GameStates;
using SYSALIN.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The game loop's start: the states from GSLoading on, as scene 1 joins them, and the rules of the
/// state machine that the flow rests on.
/// </summary>
[Collection("Engine")]
public class GameFlowTests
{
    /// <summary>A view under a state: enabled only while its state is current.</summary>
    public class TestView : MonoBehaviour, IView
    {
    }

    /// <summary>A state of its own type that derives from GSIntro.</summary>
    public class GSIntroVariant : GSIntro
    {
    }

    static GameStateMachine CreateMachine()
    {
        return new GameObject("GameStateMachine").AddComponent<GameStateMachine>();
    }

    static T AddState<T>(GameStateMachine machine) where T : GSBase
    {
        // Each state gets an object named after its type, parented under the machine, where every
        // state these tests reach by type sits.
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machine.transform);
        return stateObject.AddComponent<T>();
    }

    /// <summary>
    /// What the scene holds for the local player's spawn: the routine runner, the session manager
    /// and the spawn system on their views, a clone tube with its entry button and spawn point, and
    /// the player's character prefab in the Photon prefab pool.
    /// </summary>
    static void AddSpawnSceneObjects()
    {
        new GameObject("SceneRoutineRunner").AddComponent<SceneRoutineRunner>();
        var sessionHost = new GameObject("GameSessionManager");
        sessionHost.AddComponent<Photon.Pun.PhotonView>();
        sessionHost.AddComponent<GameSessionManager>();
        var spawnHost = new GameObject("SpawnSystem");
        spawnHost.AddComponent<Photon.Pun.PhotonView>();
        spawnHost.AddComponent<SpawnSystem>();

        var tubeObject = new GameObject("CloneTube");
        // The clone tube stays inactive until its entry button and spawn point are set, so its
        // start-up sees both.
        tubeObject.SetActive(false);
        tubeObject.AddComponent<Photon.Pun.PhotonView>();
        var tube = tubeObject.AddComponent<CloneTube>();
        var button = new GameObject("EntryButton");
        button.AddComponent<BoxCollider>();
        tube.entryButton = button.AddComponent<HoldClickerInteractable>();
        tube.SpawnPosition = new GameObject("SpawnPosition").transform;
        tube.SpawnPosition.SetParent(tube.transform);
        tubeObject.SetActive(true);

        // The prefab is named with the player character path, the name under which Photon's
        // DefaultPool cache holds it below, so a spawn by that path finds this object.
        var prefab = new GameObject(Config.PLAYER_CHARACTER_PREFAB_PATH);
        // Inactive, so the template's own components never start; only spawned copies do.
        prefab.SetActive(false);
        prefab.AddComponent<Photon.Pun.PhotonView>();
        var locomotion = prefab.AddComponent<CustomCharacterLocomotion>();
        prefab.AddComponent<PlayerParameters>();
        prefab.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        prefab.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(prefab.transform);
        prefab.AddComponent<LocalPlayer>().Locomotion = locomotion;
        ((Photon.Pun.DefaultPool)Photon.Pun.PhotonNetwork.PrefabPool).ResourceCache[prefab.name] = prefab;
    }

    [Fact]
    public void FlowGoesFromLoadingThroughIntroIntoTheGame()
    {
        Engine.Reset();
        var machine = CreateMachine();
        var loading = AddState<GSLoading>(machine);
        var intro = AddState<GSIntro>(machine);
        AddState<GSLoadingGame>(machine);
        AddState<GSIngame>(machine);
        // Loading is the start state, and the intro is cut to one second so the whole flow fits in
        // 200 frames.
        machine.startState = loading;
        intro._introTime = 1f;
        new GameObject("PhotonConnector").AddComponent<PhotonConnector>().loadingState = loading;
        new GameObject("RSGAssetController").AddComponent<RSGAssetController>();
        // What GSIngame talks to when it is entered.
        var level = new GameObject("LevelManager").AddComponent<LevelManager>();
        new GameObject("RoomManager").AddComponent<RoomManager>();
        new GameObject("StatusManager").AddComponent<StatusManager>();
        new GameObject("DialogSystem").AddComponent<DialogSystem>();
        new GameObject("OverwatchLoadingUI").AddComponent<OverwatchLoadingUI>();
        new GameObject("CameraViewController").AddComponent<CameraViewController>();
        new GameObject("Configurations").AddComponent<SYSALIN.Configurations>();
        new GameObject("GameControl").AddComponent<GameControl>();
        new GameObject("GameplayManager").AddComponent<GameplayManager>();
        // The spawn objects let the in-game state spawn the local player.
        AddSpawnSceneObjects();

        var entered = new List<string>();
        // Every state entered is recorded by type name, in order.
        machine.OnStateChanged += (oldState, newState) => entered.Add(newState.GetType().Name);
        Engine.RunFrames(200);

        // All four states are entered once and in this order, ending in GSIngame with the level
        // started and a spawned local player that ClientState also points at.
        Assert.Equal(new List<string> { "GSLoading", "GSIntro", "GSLoadingGame", "GSIngame" }, entered);
        Assert.IsType<GSIngame>(machine.CurrentState);
        Assert.True(level.IsLevelStarted);
        Assert.NotNull(LocalPlayer.Instance);
        Assert.Same(LocalPlayer.Instance, ClientState.LocalPlayer);
    }

    [Fact]
    public void ChangeStateEnablesOnlyTheCurrentStateAndItsViews()
    {
        Engine.Reset();
        var machine = CreateMachine();
        var intro = AddState<GSIntro>(machine);
        var loadingGame = AddState<GSLoadingGame>(machine);
        var introView = new GameObject("IntroView").AddComponent<TestView>();
        introView.transform.SetParent(intro.transform);
        var gameView = new GameObject("GameView").AddComponent<TestView>();
        gameView.transform.SetParent(loadingGame.transform);

        // Entering the intro enables it and the view under it, while the other state and its view
        // stay disabled.
        machine.ChangeState(intro);

        Assert.True(intro.enabled);
        Assert.True(introView.enabled);
        Assert.False(loadingGame.enabled);
        Assert.False(gameView.enabled);
        Assert.Same(intro, machine.CurrentState);
    }

    [Fact]
    public void IsInStateMatchesTheExactType()
    {
        Engine.Reset();
        var machine = CreateMachine();
        var variant = AddState<GSIntroVariant>(machine);

        // The current state is a GSIntroVariant, a subclass of GSIntro, yet IsInState<GSIntro> is
        // false and GetState<GSIntro> null: both match the exact type only.
        machine.ChangeState(variant);

        Assert.True(machine.IsInState<GSIntroVariant>());
        Assert.False(machine.IsInState<GSIntro>());
        Assert.Null(machine.GetState<GSIntro>());
    }

    [Fact]
    public void IntroEndsOnlyOnceItsTimeHasRunOut()
    {
        Engine.Reset();
        var machine = CreateMachine();
        var intro = AddState<GSIntro>(machine);
        AddState<GSLoadingGame>(machine);
        intro._introTime = 0.5f;
        machine.startState = intro;
        var entered = new List<string>();
        // newState is read with ?. so a change to no state is recorded as null instead of
        // throwing.
        machine.OnStateChanged += (oldState, newState) => entered.Add(newState?.GetType().Name);

        // Twenty frames are about a third of a second, short of the 0.5 s intro.
        Engine.RunFrames(20);
        Assert.True(machine.IsInState<GSIntro>());

        // Thirty more frames, about 0.83 s in all, pass it; only the first two entries are
        // checked, so later changes do not matter.
        Engine.RunFrames(30);
        Assert.Equal(new List<string> { "GSIntro", "GSLoadingGame" }, entered.GetRange(0, 2));
    }

    [Fact]
    public void TransitionIfValidIsRefusedWhilePaused()
    {
        Engine.Reset();
        var machine = CreateMachine();
        var loading = AddState<GSLoading>(machine);
        AddState<GSSuccess>(machine);
        machine.ChangeState(loading);

        // While paused, TransitionIfValid returns false and the state stays; unpaused, the same
        // call succeeds.
        machine.Paused = true;
        Assert.False(machine.TransitionIfValid<GSSuccess>());
        Assert.True(machine.IsInState<GSLoading>());

        machine.Paused = false;
        Assert.True(machine.TransitionIfValid<GSSuccess>());
        Assert.True(machine.IsInState<GSSuccess>());
    }

    [Fact]
    public void LicenceAgreementIsPassedOnlyWhenTheUserAccepts()
    {
        Engine.Reset();
        // Build index 2 is registered so the loading screen's nextSceneBuildIndex can name it and
        // the test can load it.
        SceneManager.RegisterBuildScene(2, "MenuAfterLicence");
        var machine = CreateMachine();
        var licence = AddState<GSLicenseAgreement>(machine);
        AddState<GSSuccess>(machine);
        AddState<GSLoading>(machine);
        machine.startState = licence;
        new GameObject("LoadingScreen").AddComponent<LoadingScreenController>().nextSceneBuildIndex = 2;

        // Two frames in, the licence state has paused the machine.
        Engine.RunFrames(2);
        Assert.True(machine.Paused);
        // Loading the next scene additively does not get past the licence: 60 frames later it is
        // still current.
        SceneManager.LoadScene(2, LoadSceneMode.Additive);
        Engine.RunFrames(60);
        Assert.True(machine.IsInState<GSLicenseAgreement>());

        // Return is held for one frame and released; three frames later the machine is unpaused
        // and has moved on to GSLoading.
        Input.SetKey(KeyCode.Return, true);
        Engine.RunFrames(1);
        Input.SetKey(KeyCode.Return, false);
        Engine.RunFrames(3);

        Assert.False(machine.Paused);
        Assert.True(machine.IsInState<GSLoading>());
    }
}
