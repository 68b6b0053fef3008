/*
 * Sets two FMOD parameters on a voice event for the hub and logs the values read back. It then
 * subscribes StateChanged to game state changes and removes its own component at once with
 * DestroyImmediate.
 */
using SYSALIN.GameLoopStateMachine;
using FMODUnity;
using Unity.Services.Vivox;
using UnityEngine;


public class HubTapParameters : MonoBehaviour
{
    public void Awake()
    {
    }
    public void SetInitialState(string cloudID, FMOD.Studio.EventInstance instance)
    {
        Debug.Log("HubTapParameters: SET INITIAL STATE " + cloudID + " " + GameLoopManager.gameStateMachine.CurrentState);
        SetHubState(instance);

        GameLoopManager.gameStateMachine.Observe(this, StateChanged);

        DestroyImmediate(this);
    }

    public void StateChanged(IState oldState, IState newState)
    {
        Debug.Log("HubTapParameters: " + oldState + " TO " + newState);

        // This is a direct cast, not an "is" test, so a new state that is not a GameState throws
        // InvalidCastException.
        GameState.GameLoop gameState = ((GameState)newState).GameLoop;


    }

    public void SetHubState(FMOD.Studio.EventInstance sound)
    {
        sound.setParameterByName("IRDome", 10);
        sound.setParameterByName("IRcircuit", 0);

        // getParameterByName returns an FMOD result code and writes the value to the out variable,
        // so each log shows both the call's result and the value just set.
        Debug.Log("BIOMASS     SET " + sound.getParameterByName("IRDome", out float dome) + "   " + dome);
        Debug.Log("BIOMASS circuit SET " + sound.getParameterByName("IRcircuit", out float circuit) + "   " + circuit);
    }

    public void OnDestroy()
    {
    }
}
