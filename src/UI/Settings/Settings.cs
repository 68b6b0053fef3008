using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using Steamworks;
using UnityEngine.UIElements;
using UnityEngine.InputSystem.UI;
using UnityEngine.InputSystem;
using UI.Core;
using Opsive.Shared.Input;
using UnityEngine.Localization;

namespace UI.Settings
{
    /// <summary>
    /// The parent class for Settings inside the module. Handles everything regarding init a settings module panel.
    /// </summary>
    public class Settings : System.IDisposable
    {
        /// <summary>
        /// root element that contains the panel. to enable/disable visibility
        /// </summary>
        public VisualElement panel;

        /// <summary>
        /// All settings (inherits from SettingEntryVE) 
        /// </summary>
        public List<SettingEntryVE> settings = new List<SettingEntryVE>();

        /// <summary>
        /// All settings but cast as their respective objects (so they can be referenced easily)
        /// </summary>
        public List<ISetting> _settings = new();

        /// <summary>
        /// Backend reference to the settings object that was passed in. (this module can only manipulate this object and cannot create new ones)
        /// </summary>
        public SettingsBase settingsBase;

        /// <summary>
        /// Hides or shows every row bound to the given setting name through the hidden class.
        /// </summary>
        public void OnSettingsSetVisible(string settingName, bool visible)
        {
            settings.ForEach(x =>
            {
                if (x.settingName == settingName)
                {
                    x.EnableInClassList(SettingEntryVE.SETTINGS_ENTRY_HIDDEN, !visible);
                }
            });
        }

        public void OnSettingsUpdated(string settingName, ISetting setting)
        {
            settings.ForEach(x =>
            {
                if (x.settingName == settingName)
                {
                    x.Init(setting);
                }
            });
        }

        /// <summary>
        /// Pushes the new locale into the settings objects and refreshes the panel's first ListView
        /// so localized items redraw.
        /// </summary>
        public void OnLocaleChanged(Locale locale)
        {
            _settings.ForEach(x =>
            {
                if (x is GameSettingsObject gso)
                    gso.Locale = locale;
            });

            panel.Q<ListView>().RefreshItems();
        }

        /// <summary>
        /// Init the class. (this sets up all settings to be usable and assign their values.)
        /// </summary>
        /// <param name="settingsBase">The settings base to use as a reference.</param>
        public void Init(SettingsBase settingsBase)
        {
            this.settingsBase = settingsBase;

            settingsBase.SettingsUpdated += OnSettingsUpdated;

            if (_settings != null)
            {
                foreach (var setting in _settings)
                {
                    settingsBase.SetSettingActive(setting.cachedTooltipKey);

                    // Each ISetting is given to the rows named by it, walking backwards through the
                    // list.
                    for (int i = settings.Count - 1; i >= 0; i--)
                    {
                        if (settings[i].settingName == setting.cachedTooltipKey)
                            settings[i].Init(setting);
                    }
                }
            }

            settingsBase.SettingSetVisible += OnSettingsSetVisible;

            SettingsTooltipController.Init(_settings);
        }

        /// <summary>
        /// Every row shows its setting's value again.
        /// </summary>
        public void Update()
        {
            settings.ForEach(x => x.Reload());
        }

        public void SetSettingsEnabled(ISetting[] obj, bool enabled)
        {
            settingsBase.SetSettingsEnabled(obj, enabled);
        }

        /// <summary>
        /// Unsubscribes and clears locales before disposing the rows.
        /// </summary>
        public virtual void Dispose()
        {
            settingsBase.SettingsUpdated -= OnSettingsUpdated;
            settingsBase.SettingSetVisible -= OnSettingsSetVisible;

            _settings.ForEach(x =>
            {
                if (x is GameSettingsObject gso)
                    gso.Locale = null;
            });

            settings.ForEach(x => x.Dispose());
        }
    }
}
