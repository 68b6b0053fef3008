/*
 * Builds the settings screen's key bind lists from a SettingsControlList resource and keeps them
 * in step with the input action asset's bindings. Initialize builds the list, loads the saved
 * overrides into the asset, and rebuilds the list on every locale change until Dispose
 * unsubscribes. Rebinding, resetting and loading all end in UpdateKeyBindKeys, which copies each
 * action's first binding path into its key bind. Saving writes the asset's overrides as JSON
 * through KeyStorage and the local profile save.
 */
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
    public class InputKeyBinding : IInputActionMapRequest, IDisposable
    {
        public List<KeyBindMap> _keybindMapList;

        public List<KeyBindMap> KeyBindList => _keybindMapList;

        /// <summary>
        /// Where the settings' list of key binds (SettingsControlList) is loaded from.
        /// </summary>
        public const string SETTINGS_CONTROL_LIST_PATH = "ScriptableObjects/Input/SettingsControlList";

        public void Initialize()
        {
            _keybindMapList ??= new List<KeyBindMap>();
            // The list is built before loading so that the key refresh at the end of loading
            // reaches every key bind.
            RebuildKeybindArray();
            LoadCustomKeybinds();
            LocalizationSettings.SelectedLocaleChanged += RebuildKeybindArray;
        }

        public void Dispose()
        {
            LocalizationSettings.SelectedLocaleChanged -= RebuildKeybindArray;
            // Clear keeps the list object, so KeyBindList still returns the same list, now empty.
            _keybindMapList?.Clear();
        }

        /// <summary>
        /// Writes the asset's binding overrides to the saved key storage.
        /// </summary>
        public void SaveCustomKeybinds()
        {
            var asset = InputService.InputActionAsset;
            if (asset == null)
                return;

            // The overrides are stored on the KeyStorage singleton, and then the whole singleton
            // is serialized and saved.
            SYSALIN.Profile.KeyStorage.Instance.bindingOverrides = asset.SaveBindingOverridesAsJson();
            SYSALIN.Profile.PlayerProfileLocalSave.SaveCustomKeybinds(JsonUtility.ToJson(SYSALIN.Profile.KeyStorage.Instance));
        }

        public void ResetToDefaults()
        {
            InputService.InputActionAsset?.RemoveAllBindingOverrides();
            // Saving right after removing the overrides writes an empty override set, so the
            // defaults also hold after a restart.
            SaveCustomKeybinds();
            UpdateKeyBindKeys();
        }

        public InputAction FindActionKey(string key)
        {
            var asset = InputService.InputActionAsset;
            return asset != null ? asset.FindAction(key) : null;
        }

        public InputAction FindActionKeyByID(string id)
        {
            return FindActionKey(id);
        }

        /// <summary>
        /// Each key bind shows the path its action is bound to now.
        /// </summary>
        public void UpdateKeyBindKeys()
        {
            if (_keybindMapList == null)
                return;

            foreach (var map in _keybindMapList)
            {
                foreach (var keyBind in map.keybindList)
                {
                    var action = FindActionKey(keyBind.label);
                    // Only binding 0 is shown, the same binding PerformRebind changes;
                    // effectivePath includes any override.
                    if (action != null && action.bindings.Count > 0)
                        keyBind.key = action.bindings[0].effectivePath;
                }
            }
        }

        /// <summary>
        /// Listens for the next control pressed and binds the key bind's action to it; the new
        /// binding is saved at once.
        /// </summary>
        public void PerformRebind(KeyBind keyBind, Action onCompletion, Action onCancelled)
        {
            // A key bind marked not to rebind, or one whose label names no action, ends at once
            // with onCancelled.
            var action = keyBind.disableRebind ? null : FindActionKey(keyBind.label);
            if (action == null)
            {
                onCancelled?.Invoke();
                return;
            }

            // The Input System's interactive rebinding needs the action disabled; both callbacks
            // enable it again.
            action.Disable();
            action.PerformInteractiveRebinding(0)
                .OnComplete(operation =>
                {
                    operation.Dispose();
                    action.Enable();
                    // Only a completed rebind is saved; a cancel leaves the stored overrides as
                    // they were.
                    SaveCustomKeybinds();
                    UpdateKeyBindKeys();
                    onCompletion?.Invoke();
                })
                .OnCancel(operation =>
                {
                    operation.Dispose();
                    action.Enable();
                    onCancelled?.Invoke();
                })
                .Start();
        }

        public void LoadCustomKeybinds()
        {
            SYSALIN.Profile.SaveDataUtility.LoadAssetData<SYSALIN.Profile.KeyStorage>().Populate(SYSALIN.Profile.KeyStorage.Instance);
            var overrides = SYSALIN.Profile.KeyStorage.Instance.bindingOverrides;
            // With no saved overrides, the asset keeps whatever bindings it already has.
            if (!string.IsNullOrEmpty(overrides))
                InputService.InputActionAsset?.LoadBindingOverridesFromJson(overrides);
            UpdateKeyBindKeys();
        }

        public void RebuildKeybindArray(Locale obj)
        {
            // This overload matches the locale-changed event and ignores the locale it is given.
            RebuildKeybindArray();
        }

        /// <summary>
        /// One key bind map per group of the settings' control list, holding a key bind for each
        /// of its entries bound to an action (dividers hold none), named by that action; each
        /// then shows its action's current key.
        /// </summary>
        public void RebuildKeybindArray()
        {
            _keybindMapList ??= new List<KeyBindMap>();
            _keybindMapList.Clear();
            var controlList = KeyBindDisplayList();
            if (controlList == null || controlList.groups == null)
                return;

            foreach (var group in controlList.groups)
            {
                var map = new KeyBindMap { src = group, label = group.Name?.TranslationKey, keybindList = new List<KeyBind>() };
                foreach (var entry in group.InputEntrys ?? new List<SettingsControlList.InputEntry>())
                {
                    if (entry.isDivider)
                        continue;
                    map.keybindList.Add(new KeyBind
                    {
                        src = entry,
                        label = entry.InputActionBindingReferences[0].InputActionReference?.action?.name,
                        disableRebind = entry.DisableRebind
                    });
                }
                _keybindMapList.Add(map);
            }
            UpdateKeyBindKeys();
        }

        public const string DUPLICATED_KEYBIND_HEADER_KEYNAME = "mainmenu_popup_duplicated_keybind_header";
        public const string DUPLICATED_KEYBIND_BODY_KEYNAME = "mainmenu_popup_duplicated_keybind_body";

        /// <summary>
        /// The settings' list of key binds, loaded the first time it is asked for.
        /// </summary>
        public SettingsControlList KeyBindDisplayList()
        {
            // The loaded list is cached in a static field; if the load returns null, the next call
            // tries again.
            if (SettingsControlList._instance == null)
                SettingsControlList._instance = Resources.Load<SettingsControlList>(SETTINGS_CONTROL_LIST_PATH);
            return SettingsControlList._instance;
        }

        public bool TryFindInputBinding(Guid guid, out InputBinding inputBinding)
        {
            // This always reports no binding and gives the default value.
            inputBinding = default;
            return false;
        }
    }
}
