/*
 * Contract for a debug menu page: its name, enter and exit hooks, per-frame and interval updates,
 * GUI drawing and a scene check; OnOpen has an empty default body.
 */
using ResourceAssets;
using UnityEngine;
using UnityEngine.InputSystem;
using SYSALIN.UI;

namespace SYSALIN
{
    public interface IDebug
    {
        string MenuName { get; }
        
        void OnEnter(DebugMenu debugMenu, DebugInputActions debugInput);
        void OnExit();

        void OnOpen() { }

        void OnGUI();
        void Update();
        
        void UpdateIntervaled();
        
        bool EnabledInActiveScene(string activeSceneName);
    }
}
