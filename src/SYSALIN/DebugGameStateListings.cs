using SYSALIN.GameLoopStateMachine;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Debug page that lists the game loop's state: whether the game itself has started and the
    /// state machine's current state.
    /// </summary>
    public class DebugGameStateListings : IDebug
    {
        public string MenuName => "Game State Listings";

        public void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput) { }

        public void OnExit() { }

        public void OnGUI()
        {
            GUILayout.Label($"Game Started: {GameState.Get.IsGameStarted}");
            var current = GameStateMachine.Current != null ? GameStateMachine.Current.CurrentState : null;
            GUILayout.Label($"Current State: {(current != null ? current.GetType().Name : "none")}");
        }

        public void Update() { }

        public void UpdateIntervaled() { }

        public bool EnabledInActiveScene(string activeSceneName) { return true; }
    }
}
