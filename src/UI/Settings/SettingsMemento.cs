/*
 * Wraps a GameSettings instance and forwards apply, change check and reset to it. settingsInstance
 * must be set before any of them is called.
 */
using UnityEngine;

namespace UI.Settings
{
    public class SettingsMemento
    {
        public GameSettings settingsInstance;

        public void ApplySettings()
        {
            settingsInstance.Apply();
        }

        public bool HasChanges()
        {
            return settingsInstance.HasChanges;
        }

        public void ResetMemento()
        {
            settingsInstance.Reset();
        }
    }
}
