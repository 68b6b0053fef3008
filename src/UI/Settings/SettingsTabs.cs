using System.Collections.Generic;
using System.Linq;
using SYSALIN.Input;
using UnityEngine.Localization.Settings;
using UnityEngine.UIElements;

namespace UI.Settings
{
    /// <summary>
    /// Builds a settings tab: its page (the tab template's page named by the tab's title, with
    /// its rows) put into the panel's layout, a header in the ribbon, its rows bound to the
    /// settings of its groups.
    /// </summary>
    public static class SettingsTabs
    {
        public const string LAYOUT_CONTAINER = "settings-dynamic-layout-container";

        public static void Build(Settings tab, string title, UIDocument doc, VisualTreeAsset template, TabsRibbon tabs, params SettingsBase[] groups)
        {
            tab.panel = new VisualElement { name = title };
            if (template != null)
            {
                var pages = new VisualElement();
                template.CloneTree(pages);
                var page = pages.Q(title);
                if (page != null)
                    tab.panel.Add(page);
            }
            var root = doc != null ? doc.rootVisualElement : null;
            (root?.Q(null, LAYOUT_CONTAINER) ?? root)?.Add(tab.panel);

            tabs?.AddTab(new Label(title) { name = "tab-" + title }, tab.panel);

            tab.panel.Query<SettingEntryVE>().ForEach(tab.settings.Add);
            foreach (var group in groups.Where(g => g != null))
                tab._settings.AddRange(group.Settings.SelectMany(f => f.settings));

            if (groups.Length > 0 && groups[0] != null)
                tab.Init(groups[0]);
        }
    }

    /// <summary>The gameplay tab.</summary>
    public class Settings_Gameplay : Settings
    {
        public Settings_Gameplay(UIDocument doc, VisualTreeAsset template, NavigatorVE nav, TabsRibbon tabs, GameplaySettingsGroup gameplay)
        {
            SettingsTabs.Build(this, "gameplay", doc, template, tabs, gameplay);
        }
    }

    /// <summary>The visual tab: visual, graphics and display settings; rows re-read when the displays change.</summary>
    public class Settings_Visual : Settings
    {
        public readonly SettingsUIPanel owner;

        public Settings_Visual(SettingsUIPanel owner, UIDocument doc, VisualTreeAsset template, NavigatorVE nav, TabsRibbon tabs,
            VisualSettingsGroup visual, GraphicsSettingsGroup graphics, DisplaySettingsGroup display)
        {
            this.owner = owner;
            SettingsTabs.Build(this, "visual", doc, template, tabs, visual, graphics, display);
            if (owner != null)
                ScreenSettings.DisplaysRefreshed += owner.OnDisplayChanged;
        }

        public override void Dispose()
        {
            if (owner != null)
                ScreenSettings.DisplaysRefreshed -= owner.OnDisplayChanged;
            base.Dispose();
        }
    }

    /// <summary>The controls tab.</summary>
    public class Settings_Controls : Settings
    {
        public Settings_Controls(UIDocument doc, VisualTreeAsset template, NavigatorVE nav, TabsRibbon tabs, ControlsSettingsGroup controls)
        {
            SettingsTabs.Build(this, "controls", doc, template, tabs, controls);
        }
    }

    /// <summary>The key bindings tab, with the mouse's and the gamepad's settings.</summary>
    public class Settings_KeyBind : KeyBindSettings
    {
        public readonly ControlsSettingsGroup.InputDeviceSettings mouse;
        public readonly ControlsSettingsGroup.InputDeviceSettings gamepad;

        public Settings_KeyBind(UIDocument doc, VisualTreeAsset template, NavigatorVE nav, TabsRibbon tabs,
            ControlsSettingsGroup.InputDeviceSettings mouse, ControlsSettingsGroup.InputDeviceSettings gamepad, KeyBindSettingsGroup keyBinds)
        {
            this.mouse = mouse;
            this.gamepad = gamepad;
            SettingsTabs.Build(this, "keybinds", doc, template, tabs, keyBinds);
            var input = InputService._instance;
            if (input != null && input._initialized)
                AddKeyBinds(input.GetKeyBindList);
            LocalizationSettings.SelectedLocaleChanged += Reload;
        }

        /// <summary>
        /// A header for each key bind map and under it a row for each of its key binds, named by
        /// their control list group and entry.
        /// </summary>
        public void AddKeyBinds(List<KeyBindMap> maps)
        {
            foreach (var map in maps)
            {
                var header = new Label(map.label);
                header.AddToClassList(SettingEntryVE.SETTINGS_LABEL_NAME);
                panel.Add(header);
                keys[map.src] = header;
                foreach (var keyBind in map.keybindList)
                {
                    var row = new KeyBindSettingsEntryVE();
                    row.Init(keyBind);
                    row.settingsLabel.name = "keybindName";
                    panel.Add(row);
                    settings.Add(row);
                    keybinds[keyBind.src] = row;
                }
            }
            Reload();
        }
    }

    /// <summary>The audio tab: the group's volume sliders and its settings.</summary>
    public class Settings_Audio : Settings
    {
        public Settings_Audio(UIDocument doc, VisualTreeAsset template, NavigatorVE nav, TabsRibbon tabs, VolumeSettings audio)
        {
            _settings.AddRange(audio.VolumeSliders);
            SettingsTabs.Build(this, "audio", doc, template, tabs, audio);
        }
    }
}
