using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using ToolClasses;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: shows the intro cinematic for the state that asks for it, and once the
/// licence is accepted resumes the flow, loading the next scene if it is not loaded yet or else
/// moving the state machine on.
/// </summary>
public class LoadingScreenController : Singleton<LoadingScreenController>
{
    [SerializeField] public int nextSceneBuildIndex = 2;
    [SerializeField] public GameObject introCinematic;

    public GSBase IntroCinematicState { get; private set; }

    public void EnableIntroCinematic(GSBase gameState)
    {
        IntroCinematicState = gameState;
        if (introCinematic != null)
        {
            introCinematic.SetActive(true);
        }
    }

    public void LicenseAccepted()
    {
        GameStateMachine.Current.Paused = false;
        if (!SceneManager.GetSceneByBuildIndex(nextSceneBuildIndex).isLoaded)
        {
            SceneManager.LoadScene(nextSceneBuildIndex, LoadSceneMode.Additive);
        }
        else
        {
            GameStateMachine.Current.TransitionIfValid<GSSuccess>();
        }
    }
}
