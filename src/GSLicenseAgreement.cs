/*
 * Game state that holds the game loop until the license agreement is accepted. OnEnter pauses the
 * state machine, asks the loading screen for the intro cinematic and starts listening for a scene
 * load. UpdateState forwards a released Return or Escape key to the loading screen, and the next
 * scene load moves the machine on to GSSuccess.
 */
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Wait for License Agreement to be accepted before continuing.
/// </summary>
public class GSLicenseAgreement : GSBase
{
    public override void OnEnter(IState previousState)
    {
        GameStateMachine.Current.Paused = true;

        // The menu may have continued to load to this point before the license screen could become active.
        // We set the intro cinematic to be active once we're back on the loading screen.
        LoadingScreenController.Instance.EnableIntroCinematic(gameState: this);

        // Get notified once the unity scene loads back in (beyond the menu we may currently be at).
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public void OnSceneLoaded(Scene scene, LoadSceneMode mode) 
    {
        // Great, we've completed what we need to do. Stop listening for scene loads or we might show the license after character select.
        SceneManager.sceneLoaded -= OnSceneLoaded;

        // Transition to the next game state as the Unity scene has been fully loaded in.
        GameStateMachine.Current.TransitionIfValid<GSSuccess>();
    }

    public override void UpdateState()
    {
        // GetKeyUp is true only on the frame the key is released, so holding the key reports
        // acceptance once.
        if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Escape))
        {
            // This will trigger a load to the next unity scene if it has not been loaded in yet.
            // Otherwise this is where the state machine will transition to the next game state.
            LoadingScreenController.Instance.LicenseAccepted();
        }
    }
}
