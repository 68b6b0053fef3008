using System;
using ResourceAssets;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part and no more. It registers the two build scenes with what they
/// hold (the project's real classes), loads the boot scene and runs the frame loop, printing each
/// state change of the game state machine until the flow is in game.
/// </summary>
public static class Program
{
    const int FrameLimit = 3000;
    const string BootSceneServices = "SYSALIN.Services";

    static bool s_Subscribed;
    static bool s_Done;

    public static int Main(string[] args)
    {
        RegisterResources();
        SceneManager.RegisterBuildScene(0, "Boot", CreateBootScene);
        SceneManager.RegisterBuildScene(1, "Main", CreateMainScene);
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"example: scene {scene.buildIndex} '{scene.name}' loaded");

        SceneManager.LoadScene(0);
        while (!s_Done && Engine.FrameIndex < FrameLimit)
        {
            Engine.RunFrame();
        }

        // A second in game, so that the spawned character starts and the sign-in answers.
        for (int i = 0; s_Done && i < 60; i++)
        {
            Engine.RunFrame();
        }

        var current = s_Subscribed ? GameStateMachine.Instance.CurrentState : null;
        Console.WriteLine($"example: ran {Engine.FrameIndex} frames; current state: {current?.GetType().Name ?? "none"}");
        var local = Photon.Pun.PhotonNetwork.LocalPlayer;
        Console.WriteLine($"example: PlayFab signed in: {PlayFab.PlayFabClientAPI.IsClientLoggedIn()}; profile loaded: {SYSALIN.Profile.PlayerProfile.instance != null}; " +
            $"local player '{local.NickName}' (actor {local.ActorNumber}) with {local.CustomProperties.Count} properties");
        return s_Done ? 0 : 1;
    }

    /// <summary>
    /// The text assets of the project's Resources folders that the build holds: the settings
    /// groups' shipped contents.
    /// </summary>
    static void RegisterResources()
    {
        var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "src/UI/Settings/Resources/GameSettings.json")))
        {
            dir = dir.Parent;
        }
        if (dir != null)
        {
            Resources.Register(GameSettings.DEFAULTS_PATH, new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(dir.FullName, "src/UI/Settings/Resources/GameSettings.json"))));
        }
    }

    /// <summary>
    /// Scene 0 holds Services, which starts the services and loads scene 1. While Services is not
    /// in the build yet, scene 1 is loaded in its place.
    /// </summary>
    static void CreateBootScene()
    {
        var servicesType = Type.GetType(BootSceneServices + ", Game");
        if (servicesType != null)
        {
            new GameObject("Services").AddComponent(servicesType);
            // The post-processing rig whose extra effects the graphics settings switch (SSAO), kept across loads.
            UnityEngine.Object.DontDestroyOnLoad(new GameObject("PostFx", typeof(VolumetricExtras)));
        }
        else
        {
            Console.WriteLine("example: Services is not in the build; loading scene 1 directly");
            SceneManager.LoadScene(1);
        }
    }

    /// <summary>
    /// Scene 1: the GameStateMachine with its states as children (startState = GSLoading), the
    /// Photon connector and the main asset controller that GSLoading waits for.
    /// </summary>
    static void CreateMainScene()
    {
        var machineObject = new GameObject("GameStateMachine");
        var machine = machineObject.AddComponent<GameStateMachine>();

        var loading = AddState<GSLoading>(machineObject);
        var intro = AddState<GSIntro>(machineObject);
        AddState<GSLoadingGame>(machineObject);
        // The ship's terminal states that the in-game menu moves between.
        AddState<GameStateConstruction>(machineObject);
        AddState<GameStateCaptainLobby>(machineObject);
        AddState<GameStateOutbound>(machineObject);
        foreach (var name in new[] { "GSIngame", "GSEndSession", "GSEndTallyScreen", "GSJoinExternalGame", "GSClientStartGame" })
        {
            var type = Type.GetType("SYSALIN.GameLoopStateMachine.GameStates." + name + ", Game");
            if (type != null)
            {
                new GameObject(name).transform.SetParent(machineObject.transform);
                machineObject.transform.Find(name).gameObject.AddComponent(type);
            }
            else
            {
                Console.WriteLine($"example: {name} is not in the build");
            }
        }

        loading.UseIntroState = true;
        intro._introTime = 5f;
        machine.startState = loading;

        var photon = new GameObject("PhotonConnector").AddComponent<PhotonConnector>();
        photon.loadingState = loading;

        var assets = new GameObject("RSGAssetController").AddComponent<RSGAssetController>();
        assets.isMain = true;

        // The objects the states and menus talk to, as far as their classes are in the build.
        AddIfInBuild("SYSALIN.Cloud.Authenticate.CloudAuthenticate");
        AddIfInBuild("SYSALIN.Profile.PlayerProfileLoader");
        AddIfInBuild("SYSALIN.Client.ViewEventBus");
        var fade = AddIfInBuild("SYSALIN.Client.UI.FadeController");
        if (fade != null)
        {
            SetField(fade, "_blackImage", fade.gameObject.AddComponent<UnityEngine.UI.Image>());
            SetField(fade, "_black", new UnityEngine.UIElements.VisualElement());
        }
        AddIfInBuild("SYSALIN.Client.Audio.MusicController");
        AddIfInBuild("SYSALIN.Client.EffectUpdater");
        // The objects GSIngame talks to when the game is entered.
        foreach (var name in new[] { "SYSALIN.Game.LevelManager", "SYSALIN.Game.RoomManager", "SYSALIN.Game.StatusManager",
            "SYSALIN.UI.DialogSystem", "SYSALIN.UI.OverwatchLoadingUI", "SYSALIN.Client.CameraViewController",
            "SYSALIN.Configurations", "GameControl", "SYSALIN.NetRunner", "SYSALIN.Game.GameplayManager" })
        {
            AddIfInBuild(name);
        }
        // The session manager and the spawn system on their views, the routine runner the spawn
        // queue is checked by, a clone tube to spawn in, and the player's character prefab in the
        // Photon prefab pool, as the scene holds them.
        AddIfInBuild("SceneRoutineRunner");
        AddIfInBuild("SYSALIN.Client.PlayerProfileManager");
        foreach (var name in new[] { "GameSessionManager", "SYSALIN.Game.Player.SpawnSystem" })
        {
            var networked = AddIfInBuild(name);
            if (networked != null && networked.GetComponent<Photon.Pun.PhotonView>() == null)
            {
                networked.gameObject.AddComponent<Photon.Pun.PhotonView>();
            }
        }
        // The clone tube: its view, its entry button with a collider, and its spawn point.
        var tubeObject = new GameObject("CloneTube");
        tubeObject.SetActive(false);
        tubeObject.AddComponent<Photon.Pun.PhotonView>();
        var tube = AddIfInBuild("CloneTube", tubeObject);
        if (tube != null)
        {
            var button = new GameObject("EntryButton");
            button.AddComponent<BoxCollider>();
            SetField(tube, "entryButton", AddIfInBuild("HoldClickerInteractable", button));
            var spawnPoint = new GameObject("SpawnPosition").transform;
            spawnPoint.SetParent(tube.transform);
            SetField(tube, "SpawnPosition", spawnPoint);
        }
        tubeObject.SetActive(true);
        var playerType = Type.GetType("SYSALIN.Game.Player.LocalPlayer, Game");
        var prefabName = Type.GetType("SYSALIN.Game.Player.Config, Game")?.GetField("PLAYER_CHARACTER_PREFAB_PATH")?.GetValue(null) as string;
        if (playerType != null && prefabName != null && Photon.Pun.PhotonNetwork.PrefabPool is Photon.Pun.DefaultPool pool)
        {
            var prefab = new GameObject(prefabName);
            prefab.SetActive(false);
            prefab.AddComponent<Photon.Pun.PhotonView>();
            // What the character prefab holds beside the player: its locomotion, parameters,
            // stats, inventory and, on a child, its animator.
            var locomotion = AddIfInBuild("CustomCharacterLocomotion", prefab);
            AddIfInBuild("SYSALIN.Game.Player.PlayerParameters", prefab);
            AddIfInBuild("SYSALIN.Game.Player.PlayerStatsComponent", prefab);
            prefab.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
            prefab.AddComponent<Opsive.Shared.Input.PlayerInput>();
            var model = new GameObject("Model");
            model.transform.SetParent(prefab.transform);
            model.AddComponent<Animator>();
            SetField(prefab.AddComponent(playerType), "Locomotion", locomotion);
            pool.ResourceCache[prefabName] = prefab;
        }

        var factory = AddIfInBuild("SYSALIN.Network.ObjectFactory");
        if (factory != null)
        {
            factory.gameObject.AddComponent<Photon.Pun.PhotonView>();
            AddIfInBuild("SYSALIN.Utils.ObjectRegistry", factory.gameObject);
        }

        if (!s_Subscribed)
        {
            GameStateMachine.Instance.OnStateChanged += OnStateChanged;
            s_Subscribed = true;
        }
    }

    /// <summary>
    /// Adds the component of this name on a new object (or on the given one) when its class is in
    /// the build; says so when it is not.
    /// </summary>
    static Component AddIfInBuild(string typeName, GameObject target = null)
    {
        var type = Type.GetType(typeName + ", Game");
        if (type == null)
        {
            Console.WriteLine($"example: {typeName} is not in the build");
            return null;
        }

        target ??= new GameObject(type.Name);
        return target.AddComponent(type);
    }

    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name)?.SetValue(target, value);
    }

    static T AddState<T>(GameObject machineObject) where T : GSBase
    {
        var stateObject = new GameObject(typeof(T).Name);
        stateObject.transform.SetParent(machineObject.transform);
        return stateObject.AddComponent<T>();
    }

    static void OnStateChanged(IState oldState, IState newState)
    {
        Console.WriteLine($"example: frame {Engine.FrameIndex}, t={Time.time:0.00}s: {oldState?.GetType().Name ?? "none"} -> {newState?.GetType().Name ?? "none"}");
        if (newState != null && newState.GetType().Name == "GSIngame")
        {
            s_Done = true;
        }
    }
}
