using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using Sirenix.OdinInspector;
using UnityEngine.InputSystem.UI;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

namespace SYSALIN.Input
{
    /// <summary>
    /// Stores the player's key bindings and can be disposed.
    /// </summary>
    public class InputKeyBinding : IInputActionMapRequest, IDisposable
    {
        /// <summary>
        /// KeyBindList returns this same list, not a copy.
        /// </summary>
        public List<KeyBindMap> _keybindMapList;

        public List<KeyBindMap> KeyBindList => _keybindMapList;

        public void Initialize()
        {
        }
        
        public void Dispose()
        {
        }

        public void SaveCustomKeybinds()
        {
        }

        public void ResetToDefaults()
        {
        }

        public InputAction FindActionKey(string key)
        {
            return default;
        }

        public InputAction FindActionKeyByID(string id)
        {
            return default;
        }

        public void UpdateKeyBindKeys()
        {
        }

        public void PerformRebind(KeyBind keyBind, Action onCompletion, Action onCancelled)
        {
        }

        public void LoadCustomKeybinds()
        {
        }

        /// <summary>
        /// Takes a Locale so it can be hooked to a localization locale-changed event.
        /// </summary>
        public void RebuildKeybindArray(Locale obj)
        {
        }

        public void RebuildKeybindArray() { }

        /// <summary>
        /// Localization keys for the duplicate-binding popup; renaming them breaks the lookup in
        /// the string tables.
        /// </summary>
        public const string DUPLICATED_KEYBIND_HEADER_KEYNAME = "mainmenu_popup_duplicated_keybind_header";
        public const string DUPLICATED_KEYBIND_BODY_KEYNAME = "mainmenu_popup_duplicated_keybind_body";

        public SettingsControlList KeyBindDisplayList()
        {
            return default;
        }

        /// <summary>
        /// Always returns false with a default binding.
        /// </summary>
        public bool TryFindInputBinding(Guid guid, out InputBinding inputBinding)
        {
            inputBinding = default;
            return false;
        }
    }
}
