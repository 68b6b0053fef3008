/*
 * A key binding settings panel that keeps two maps: group names to their header labels, and input
 * entries to their row elements. Both Reload overloads translate the group headers and set each
 * row's keybindName label from the entry's translation key, skipping divider entries. Dispose
 * unsubscribes Reload(Locale) from locale changes before the base cleanup runs.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UIElements;

using Opsive.Shared.Input;
using Opsive.Shared.Game;

using UnityEngine.Localization;
using UnityEngine.Localization.Tables;
using UnityEngine.Localization.Settings;
using static SettingsControlList;
using UnityEngine.UIElements.Experimental;

using UnityEngine.InputSystem;
using Gameplay;
using SYSALIN.Input;

namespace UI.Settings
{
    public class KeyBindSettings : Settings
    {
        public Dictionary<Group, Label> keys = new();

        public Dictionary<InputEntry, KeyBindSettingsEntryVE> keybinds = new();

        public override void Dispose()
        {
            LocalizationSettings.SelectedLocaleChanged -= Reload;

            base.Dispose();
        }

        public void Reload()
        {
            foreach (var kvp in keys)
            {
                kvp.Key.Name.TranslateTo(kvp.Value);
            }

            foreach (var l in keybinds)
            {
                if (l.Key.isDivider) continue;

                if(l.Key == null)
                {
                    Debug.LogError($"Value is null for key {l.Key} while reloading menu language keybinds.");
                    return;
                }

                if (l.Key.Name == null)
                {
                    Debug.LogError($"Value is null for key {l.Key} while reloading menu language keybinds.");
                    return;
                }

                // Finds the row's child label named keybindName and gives it the entry name's
                // translation key, so the label follows the selected language.
                l.Value.Q<Label>("keybindName").SetTranslatedText(l.Key.Name.TranslationKey);
            }
        }

        /// <summary>
        /// Takes a Locale only to match the SelectedLocaleChanged handler signature. The locale
        /// itself is not read, and unlike Reload() this overload does not check for null names.
        /// </summary>
        public void Reload(Locale l)
        {
            foreach (var kvp in keys)
            {
                kvp.Key.Name.TranslateTo(kvp.Value);
            }

            foreach (var x in keybinds)
            {
                if (x.Key.isDivider) continue;
                x.Value.Q<Label>("keybindName").SetTranslatedText(x.Key.Name.TranslationKey);
            }
        }

    }
}
