/*
 * Polls the in-game console's active flag every frame and shows or hides the DebugLogManager UI
 * only when the flag changes; _state starts false, so an already active console is picked up on
 * the first Update.
 */
using IngameDebugConsole;
using UnityEngine;

namespace SYSALIN
{
    public class IngameDebugConsoleToggle : MonoBehaviour
    {
        [SerializeField] public DebugLogManager debugLogManager;
        public bool _state;

        public void Update()
        {
            if (global::IngameDebugConsole.IngameDebugConsole.ConsoleActive != _state)
            {
                _state = global::IngameDebugConsole.IngameDebugConsole.ConsoleActive;
                SetUIEnabled(_state);
            }
        }

        public void SetUIEnabled(bool state)
        {
            debugLogManager.SetUIEnabled(state);
        }
    }
}
