using System;
using SYSALIN.Input;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using ToolClasses;
using UnityEngine.Serialization;
using SYSALIN.GameLoopStateMachine;
using DG.Tweening;
using UnityEngine.Assertions;


public class ToggleInGameMenu : Singleton<ToggleInGameMenu>, IInputActionMapRequest
{
    public const                    string          SCENE_NAME_MAIN_MENU                = "MainMenu";

    public IState                                   _currentState;
    public InputAction                              _toggleGameMenuAction;
    public bool                                     _playerInLogbook;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void OnEnable()
    {
        GameStateMachine.I.OnStateChanged += OnGameStateChanged;
        _toggleGameMenuAction.started += TryToggleMenu;
        _toggleGameMenuAction.Enable();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void OnDisable()
    {
        GameStateMachine.I.OnStateChanged -= OnGameStateChanged;
        if (_toggleGameMenuAction != null)
        {
            _toggleGameMenuAction.started -= TryToggleMenu;
            _toggleGameMenuAction.Disable();
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void TryToggleMenu(InputAction.CallbackContext obj)
    {
        if (string.Equals( SceneManager.GetActiveScene().name, SCENE_NAME_MAIN_MENU)){ return; }
        ToggleMenu();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ToggleMenu()
    {
        //Prevent toggling if we are not allowed to.
        if(!ValidToggleConditions()) return;
        
        //First we need Find the Hide Panel that exists on all windows
        switch (GameStateMachine.I.CurrentState)
        {
            case GameStateOutbound:
                RootCanvas.hideAllPanelEvent(PanelType.Outbound);
                GameStateMachine.I.TransitionTo<GameStateConstruction>();
                break;
            case GameStateConstruction:
                RootCanvas.hideAllPanelEvent(PanelType.Construction);
                GameStateMachine.I.TransitionTo<GameStateCaptainLobby>();
                break;
            case GameStateCaptainLobby:
                RootCanvas.hideAllPanelEvent(PanelType.SpaceShip);
                GameStateMachine.I.TransitionTo<GameStateConstruction>();
                break;
            default:
                RootCanvas.hideAllPanelEvent(PanelType.None);
                GameStateMachine.I.TransitionTo<GameStateConstruction>();
                MenuScreenController.Instance?.Open<EscapeMenu>();
                break;
        }
    }

    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool ValidToggleConditions()
    {
        return true;
    }
   
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void OnGameStateChanged(IState oldState, IState newState)
    {
        if (newState == null) return;
        #if UNITY_EDITOR
        _currentState = newState;
        #endif
        switch (newState)
        {
            
            case GameStateOutbound:
                if(_playerInLogbook) break;
                CloseAllMenus();
                break;
            default:
                CloseAllMenus();
                break;
        }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void CloseAllMenus()
    {
        RootCanvas.hideAllPanelEvent(PanelType.None);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool IsPlayerUsingTerminal()
    {
        return GameStateMachine.I.CurrentState is GameStateCaptainLobby or GameStateConstruction;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool IsMainMenu()
    {
        return string.Equals(SceneManager.GetActiveScene().name, SCENE_NAME_MAIN_MENU);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void CloseFromLogBook()
    {
        CloseAllMenus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void OnLogbookToggle(bool state)
    {
        _playerInLogbook = state;
    }
}
