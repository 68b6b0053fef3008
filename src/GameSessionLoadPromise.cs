using System.Linq;
using Debugger = SYSALIN.Debug;
using ResourceAssets;
using RSG;
using RSG.Exceptions;
using UnityEngine;

public class GameSessionLoadPromise : Promise
{
    public static IPromise LoadGameSessionScene()
    {
        var sceneLoadPromise = new Promise();

        var ao = ClientMultiplayer.GameLoadSceneManager.LoadGameSessionScene();

        void OnSceneLoaded(AsyncOperation ao)
        {
            sceneLoadPromise.Resolve();
            AssetLoadScene.GetComponent().RemoveOnSceneLoadListener(OnSceneLoaded);

#if UNITY_EDITOR
            GameCore.current.LogSessionSequences();
#endif
        }

        AssetLoadScene.GetComponent().AddOnSceneLoadListener(OnSceneLoaded);

        return sceneLoadPromise;
    }
    
    public static IPromise UnloadGameSessionScene()
    {
        var sceneUnloadPromise = new Promise();

        var ao = ClientMultiplayer.GameLoadSceneManager.UnloadGameSessionScene();
        if (ao == null)
        {
            sceneUnloadPromise.Resolve();
        }
        else
        {
            void OnSceneUnloaded(AsyncOperation ao)
            {
                AssetLoadScene.GetComponent().RemoveOnSceneUnloadListener(OnSceneUnloaded);
                sceneUnloadPromise.Resolve();
            }

            AssetLoadScene.GetComponent().AddOnSceneUnloadListener(OnSceneUnloaded);
        }

        return sceneUnloadPromise;
    }

    public static GameSession LoadAwakeningData()
    {
        var gameSession = GameSystemManager.GetGameSession();

        if (gameSession.ToLoadShipData == null)
        {
            Debugger.LogError("GameSession tried to load a Awakening Ship without a GUID!");
            return gameSession;
        }
        
        var control = gameSession;
        var loadout = control.ToLoadShipData;
		
        // A quest is effectively loading more data.
        control.AdditionalSectors ??= loadout.AdditionalAssets.Where(asset => asset.AssetDescription.GetResourceAsset() is ScriptableObject).Select(sectorAsset => new ScriptableObjectRef(sectorAsset.AssetDescription.GetResourceAsset<ScriptableObject>())).ToList();

        return gameSession;
    }
    
    //Local load, not networked sessions for loading ship data
    public static GameSession LoadLobbyData()
    {
        var gameSession = GameSystemManager.GetGameSession();
        
        if (gameSession == null)
        {
            Debugger.LogError("GameSession tried to load Lobby data without a Load Ship GUID!");
            return gameSession;
        }
        
        Debug.Log("[GameSession] Loaded Lobby Data");
	
        //There's a "Press [F] to start" that is present in the lobby but it coincidentally or deliberately is under the MP namespace
        //so it's not available for playfab mp runs and will need to be manually disabled through the presence of an SP lobby carryable
        var pressToStart = GameObject.FindObjectOfType<PressToStartController>(true);
        pressToStart.gameObject.SetActive(false);
        
        return gameSession;
    }
    
    public static IPromise HostGameSession(GameSession gameSession = null, PreservedGameSession preservedSession = null)
    {
        return HostGameSession(preservedSession);
    }
    
    public static IPromise HostGameSession(PreservedGameSession preservedSession)
    {
        var hostPromise = new Promise();
        void OnSceneLoaded(AsyncOperation ao)
        {
            AssetLoadScene.GetComponent().RemoveOnSceneLoadListener(OnSceneLoaded);

            GameNetworkSessionManager.HostGameSession(preservedSession).Then(x => {
                hostPromise.Resolve();
            }).Catch(x => {
                hostPromise.Reject(x);
            });
        }

        AssetLoadScene.GetComponent().AddOnSceneLoadListener(OnSceneLoaded);
        ClientMultiplayer.GameLoadSceneManager.LoadGameSessionScene();
        return hostPromise;
    }

    public static IPromise JoinGameSession(GameSession gameSession = null)
    {
        return GameNetworkSessionManager.JoinGameSession(gameSession);
    }

    public static IPromise LoadActiveSector()
    {
        Debug.Log("Loading active sector: ");
        var gameSession = GameSystemManager.current.gameSession;
        var activeSector = gameSession.ActiveSector;

        if (activeSector == null)
        {
            var ex = new PromiseException("ActiveSector is null. I'm assuming this is an error? Stopping for now just in case.");
            Debug.Log(ex.Message);
            return Promise.Rejected(ex);
        }
        
        var sectorLoadPromise = new Promise();

        Code.Gameplay.Sector interdictSector = null;
        if(gameSession.interdictionSector != null){
            interdictSector = gameSession.interdictionSector.GetResourceAsset<Code.Gameplay.Sector>();
        }
        
        // Construct the sector routine
        var handle = AssetLoader.LoadAsset<Code.Gameplay.Sector>(activeSector.ResourcePath);
        RoutineHandle sectorLoadRoutine = new RoutineHandle(
            new SceneLoadSectorOperation(handle, interdictSector),
            new WelcomeSectorManager(activeSector, handle.Result.ShowLandscapeDefaultOnJoin)
        );
		
        void OnSectorSceneLoaded(Code.Gameplay.Sector sector)
        {
            sectorLoadRoutine.OnRoutineCompleted -= OnSectorSceneLoaded;
            
            // Load assets
            var loadAssetPromise = new GameSessionLoadAssetPromise();
            loadAssetPromise.Then(() =>
            {
                sectorLoadPromise.Resolve();
            });
            gameSession.ActiveSector.LoadAssets(loadAssetPromise);
        }
		
        sectorLoadRoutine.OnRoutineCompleted += OnSectorSceneLoaded;
        sectorLoadRoutine.Exec();

        return sectorLoadPromise;
    }
}
