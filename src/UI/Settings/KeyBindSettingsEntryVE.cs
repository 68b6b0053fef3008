/*
 * A settings row whose button asks UIManager for a new key and passes callbacks for success and
 * cancel. On success the chosen key is written into the KeyBind, every input action binding the
 * KeyBind references gets a keyboard path override, and all overrides are saved as JSON with one
 * entry per action name. Cancelling puts the shown key back to the bound value.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SYSALIN.Input;
using UnityEngine.InputSystem;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using KeyBind = SYSALIN.Input.KeyBind;

namespace UI.Settings
{
    public class KeyBindSettingsEntryVE : SettingEntryVE
    {
        public const string SETTINGS_ENTRY_TYPE_SLIDER = "settings-entry-type__key-bind";
        public const string SETTINGS_KEY_BIND = "settings-key-bind";

        /// <summary>
        /// The key shown by the row; on success it is saved only when it differs from key.Value.
        /// </summary>
        public KeyCode keyCode;

        public Button keyButton;
        public KeyBind key;
        public bool _disableRebind;

        public KeyCode Key
        {
            get => keyCode;
            set
            {
                keyCode = value;
            }
        }

        public override void SetupContainers()
        {
            base.SetupContainers();

            schedule.Execute(() => focusable = true).ExecuteLater(2);

            keyButton = inputContainer.CreateChildWithUSS<Button>(SETTINGS_KEY_BIND, this);
            keyButton.AddToClassList("key-bind");
            keyButton.clicked += RequestRebind;
        }

        public void RequestRebind()
        {
            UIManager.Instance.RequestKeyBind(OnKeyRebindSuccess, OnKeyRebindCancelled, this);
        }

        /// <summary>
        /// Has no effect; rows of this kind are filled through Init(KeyBind).
        /// </summary>
        public override void Init(ISetting setting)
        {
        }

        public void Init(KeyBind keybind)
        {
            // Builds the controls on every call, unlike the other rows, which build them only
            // once.
            SetupContainers();

            key = keybind;
            Key = key.Value;
        }

        public override void Reload()
        {
            Key = key.Value;
        }

        public void OnKeyRebindSuccess()
        {
            if (key == null || keyCode == key.Value) // Ensure we don't save the same key over and over
                return;

            key.key = keyCode.ToString();
            // KeyCode.Space, for example, becomes "Space" and then the path "<Keyboard>/space".
            string path = "<Keyboard>/" + key.key.ToLowerInvariant();
            string savePath = LocalSaveHelper.PATH + "/" + LocalSaveHelper.CUSTOM_KEYBINDS + ".txt";
            // A missing file, or JSON that deserializes to null, starts from an empty list.
            List<CustomKeyBind> saved = File.Exists(savePath)
                ? JsonConvert.DeserializeObject<List<CustomKeyBind>>(File.ReadAllText(savePath)) ?? new List<CustomKeyBind>()
                : new List<CustomKeyBind>();
            // With no src the loop is empty, but the file is still rewritten below.
            foreach (SettingsControlList.InputActionBindingReference reference in key.src?.InputActionBindingReferences ?? new List<SettingsControlList.InputActionBindingReference>())
            {
                InputAction action = reference.InputActionReference.action;
                // Replaces only the binding at the stored index of each action.
                action.ApplyBindingOverride(reference.bindingIndex, new InputBinding { overridePath = path });
                // Removing by action name keeps one saved entry per action, so the newest path
                // wins.
                saved.RemoveAll(bind => bind.Action == action.name);
                saved.Add(new CustomKeyBind { Action = action.name, Path = path });
            }
            // Rewrites the whole file with every saved override, including those from earlier
            // rebinds.
            File.WriteAllText(savePath, JsonConvert.SerializeObject(saved));
        }

        public void OnKeyRebindCancelled()
        {
            Key = key.Value; // do not save
        }

        public class KeyBindSettingsEntryTraits : SettingEntryTraits
        {
            public UxmlEnumAttributeDescription<KeyCode> key = new UxmlEnumAttributeDescription<KeyCode> { name = "key" };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                var ate = (KeyBindSettingsEntryVE)ve;

                ate.Key = key.GetValueFromBag(bag, cc);
            }
        }
    }
}
