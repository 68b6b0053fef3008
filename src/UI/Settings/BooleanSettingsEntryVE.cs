/*
 * A settings row that shows a BooleanSetting as a Toggle: Init builds the controls once, stores
 * the setting and shows its value, and each change the user makes to the toggle is written back
 * through ValueChanged.
 */
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Settings
{
    public class BooleanSettingsEntryVE : SettingEntryVE
    {
        public const string SETTINGS_ENTRY_TYPE_BOOLEAN = "settings-entry-type__boolean";
        public const string SETTINGS_TOGGLE = "settings-toggle";
        public const string SETTINGS_TOGGLE_TRUE = "settings-toggle__true";
        public const string SETTINGS_TOGGLE_FALSE = "settings-toggle__false";

        public Toggle toggle;

        public override void SetupContainers()
        {
            base.SetupContainers();

            // Makes the row focusable only after a two millisecond delay.
            schedule.Execute(() => focusable = true).ExecuteLater(2);

            toggle = inputContainer.CreateChildWithUSS<Toggle>(SETTINGS_TOGGLE, this);
            toggle.label = "";
            toggle.AddToClassList("toggle");

            // Hooked once here, so setting toggle.value from code also reaches ValueChanged and
            // writes the value back into the setting.
            toggle.RegisterValueChangedCallback(ValueChanged);
        }

        /// <summary>
        /// The as cast yields null for a setting that is not a BooleanSetting, and the call then
        /// throws.
        /// </summary>
        public void ValueChanged(ChangeEvent<bool> evt)
        {
            (setting as BooleanSetting).SetValue(evt.newValue);
        }

        public void SetValue(bool s)
        {
            // An equal value returns early, so showing the value does not write it back again.
            if (toggle.value == s)
                return;

            toggle.value = s;
        }

        public override void Init(ISetting set)
        {
            // The controls are built only on the first Init; later calls reuse the same toggle.
            if (toggle == null)
                SetupContainers();

            setting = set;

            SetValue((set as BooleanSetting).Value);
        }

        /// <summary>
        /// Shows the setting's value; a row that no setting was given to stays as it is.
        /// </summary>
        public override void Reload()
        {
            if (setting == null)
                return;

            SetValue((setting as BooleanSetting).Value);
        }

        public new class UxmlFactory : UxmlFactory<BooleanSettingsEntryVE, BooleanSettingsEntryTraits> { }

        public class BooleanSettingsEntryTraits : SettingEntryTraits
        {
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
            }
        }
    }
}
