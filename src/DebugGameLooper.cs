using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game.Missions;
using Photon.Pun;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.Game;
using UnityEngine;

public class DebugGameLooper : MonoBehaviour
{
    public MenuHubLoopState currentMenuHubLoopState;
    public HubMissionLoopState currentHubMissionLoopState;

    public bool LoopMissionHub = false;
    
    public int MissionSeed;

    public void Update()
    {
#if UNITY_EDITOR
        if (LoopMissionHub)
        {
            UpdateMissionHubLoop();
        }
        else
        {
            UpdateMenuHubLoop();
        }
#endif
    }

    public void UpdateMenuHubLoop()
    {
        switch (currentMenuHubLoopState)
        {
        
            case MenuHubLoopState.WaitingForMenu:
                break;
        
            case MenuHubLoopState.LoadingToGame:
                currentMenuHubLoopState = MenuHubLoopState.WaitingForGame;
                StartCoroutine(LoadToGame());
                break;
        
            case MenuHubLoopState.WaitingForGame:
                break;
        
            case MenuHubLoopState.LoadingToMenu:
                currentMenuHubLoopState = MenuHubLoopState.WaitingForMenu;
                StartCoroutine(LoadToMenu());
                break;
        }
    }

    public void UpdateMissionHubLoop()
    {
        switch (currentHubMissionLoopState)
        {
        
            case HubMissionLoopState.InitialWaitSequence:
                if (MultiplayerGameManager.Instance && MultiplayerGameManager.Instance.ServerSectorReady)
                    currentHubMissionLoopState = HubMissionLoopState.InHub;
                break;
        
            case HubMissionLoopState.InHub:
                break;
        
            case HubMissionLoopState.HubToMission:
                currentHubMissionLoopState = HubMissionLoopState.InMission;
                StartCoroutine(HubToMission());
                break;
        
            case HubMissionLoopState.InMission:
                break;
        
        
            case HubMissionLoopState.MissionToTally:
                currentHubMissionLoopState = HubMissionLoopState.InTally;
                StartCoroutine(MissionToTallySCreen());
                break;
        
            case HubMissionLoopState.InTally:
                break;
        
        
            case HubMissionLoopState.TallyToHub:
                currentHubMissionLoopState = HubMissionLoopState.InHub;
                StartCoroutine(TallyToHub());
                break;
        }
    }

    public IEnumerator LoadToGame()
    {
        SYSALIN.Client.Menus.MenuManager menuManager = SYSALIN.Client.Menus.MenuManager.Instance;

        MenuTitle titleScreen = PlayerEffectsManager.GetActivePlayerEffect<MenuTitle>(session => session.MenuTitle);
        if (titleScreen)
        {
            titleScreen.EndGameLoopReel();
            yield return new WaitUntil(() => titleScreen.GameLoopReelFinished);
        }
    
        MenuDisabler.DisableAll(MenuDisabler.DisableReason.Multiplayer);
        yield return menuManager.LoadSaveAndWait(1);
        yield return MissionGenerator.GenerateMissionAndWait(MissionSeed);
    }

    public IEnumerator LoadToMenu()
    {
        SYSALIN.Client.Menus.MenuManager menuManager = SYSALIN.Client.Menus.MenuManager.Instance;
        yield return menuManager.ReturnToMainMenu();
    }

    public IEnumerator HubToMission()
    {
        var playerProfileIndex = 0;
        AccountManager.Instance.PlayerProfile.DataProvider.CompleteMissionStage(playerProfileIndex, "");
    
        var extrasProvider = AccountManager.Instance.PlayerProfile.ExtrasProvider;
    
        extrasProvider.SetAutoRequeueMission(playerProfileIndex, true);
    
        var dataProvider = AccountManager.Instance.PlayerProfile.DataProvider;
        if (MissionUtils.GetCurrentStage(dataProvider, playerProfileIndex)?.Category == MissionCategory.Hub)
        {
            MissionUtils.AdvanceToNextStage(dataProvider, playerProfileIndex, true);
            yield break;
        }
    
        var missionData = extrasProvider.GetCurrentMission(playerProfileIndex);
    
        yield return MissionUtils.WaitForMissionGenerationAndLocalInstantiate(missionData.DominantMissionComponent,
            false);
        yield return MissionManager.Instance.RequestNextMissionStage();
    }

    public IEnumerator MissionToTallySCreen()
    {
        var appState = ApplicationManager.Instance.NextApplicationState;
        ApplicationManager.Instance.SetState(appState, true);

        while (ApplicationManager.Instance.NetworkRoomTransition == true)
            yield return null;
    }

    public IEnumerator TallyToHub()
    {
        var missionTallyMenu = PlayerEffectsManager.GetActivePlayerEffect<MissionCompleteHUD>(s => s.MissionCompleteHud);
        missionTallyMenu.TransitionMissionCompleteScreen();
        AccountManager.Instance.PlayerProfile.ExtrasProvider.SetAutoRequeueMission(0, true);
        var forceHub = true;
        ApplicationManager.Instance.RequestReturnToGame(forceHub);
        yield break;
    }

    public void ClickNextStage()
    {
        var missionTallyMenu = PlayerEffectsManager.GetActivePlayerEffect<MissionCompleteHUD>(s => s.MissionCompleteHud);
        missionTallyMenu.OnClickNextStage();
    }

    public enum HubMissionLoopState
    {
        InitialWaitSequence = 0,
        InHub = 1,
        HubToMission = 2,
        InMission = 3,
        MissionToTally = 4,
        InTally = 5,
        TallyToHub = 6,
    }

    public enum MenuHubLoopState
    {
        WaitingForMenu = 0,
        LoadingToGame = 1,
        WaitingForGame = 2,
        LoadingToMenu = 3,
    }
}
