/*
 * A settings row holding a float Slider. Range, controller step, display mode and culture come
 * from UXML attributes, which the traits class writes into the underscored fields. Init builds the
 * slider on first use, binds a FloatSetting and shows its saved value, falling back to the default
 * when that throws. User changes pass through ValueChanged into the setting and refresh the
 * labels, and Reload pushes the saved value back. UpdateLabels formats the value per
 * NumberDisplayMode, and OverrideNavigationMove steps by the controller step within the range.
 */
using FMODUnity;
using Gameplay;
using Opsive.Shared.Input;
using UI.Core;
using UI.Settings;
using System;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.UIElements;
using UnityEngine.UIElements.Experimental;

namespace UI.Settings
{
    public class SliderFloatSettingEntryVE : SettingEntryVE, MoveOverrideVE
    {
        public float LowValue { get; set; }
        public float HighValue { get; set; }
        public float ControllerStepSize { get; set; }
        public NumberDisplayMode DisplayMode { get; set; }
        public string ValueCulture { get; set; }

        public const string SETTINGS_ENTRY_TYPE_SLIDER = "settings-entry-type__slider-float";
        public const string SETTINGS_SLIDER = "settings-slider";

        public Slider slider;
        /// <summary>
        /// Defaults hold until the UXML traits overwrite them.
        /// </summary>
        public float _low = 0f;
        public float _high = 1f;
        public float _step = 0.1f;
        public NumberDisplayMode _mode = NumberDisplayMode.Value;
        /// <summary>
        /// Locale code used to pick a number formatter; empty or whitespace means ToString gets a
        /// null provider and uses the current culture.
        /// </summary>
        public string _culture = "";

        /// <summary>
        /// The setting of Init as a float setting; null when Init got another kind.
        /// </summary>
        public FloatSetting _cachedSetting;

        /// <summary>
        /// Writes the slider's new value into the setting.
        /// </summary>
        public void OnValueChanged(float value)
        {
            _cachedSetting?.SetValue(value);
        }

        public enum NumberDisplayMode
        {
            Range,
            Percentage,
            Value,
            Multiplier,
            FakePercentage
        }

        public override void SetupContainers()
        {
            base.SetupContainers();

            // The slider is created only when TrySetupContainers succeeds. It starts at 0..1, and
            // Init later sets the real range.
            if (TrySetupContainers(out VisualElement ve))
            {
                /*******************************************/

                slider = SettingsToolkit.CreateSlider(0.0f, 1.0f, SettingsToolkit.SettingsMinSliderWidths, SettingsToolkit.SettingsMaxSliderWidths);
                slider.AddToClassList(SETTINGS_SLIDER);

                /*******************************************/

                slider.RegisterValueChangedCallback(ValueChanged);

                inputContainer.Add(slider);
                inputContainer.EnableInClassList(SETTINGS_ENTRY_TYPE_SLIDER, true);
            }
        }


        public void ValueChanged(ChangeEvent<float> evt)
        {
            OnValueChanged(evt.newValue);

            // Label updates can throw before the layout exists. The exception is swallowed so the
            // value still reaches the setting first.
            try
            {
                UpdateLabels();
            }
            catch
            {
                //called before awake, layout rebuild doesn't require update
            }
        }

        public override void Init(ISetting s)
        {
            // The slider is built lazily, so Init also works on a row that never ran
            // SetupContainers.
            if (slider == null)
                SetupContainers();
            base.Init(s);

            // A non-float setting logs an error after base.Init has run, leaving the range, value
            // and _cachedSetting untouched.
            if (s is not FloatSetting setting)
            {
                Debug.LogError("not a float setting");
                return;
            }

            _cachedSetting = s as FloatSetting;

            slider.lowValue = _low;
            slider.highValue = _high;

            // The value is set without notify so binding does not write it back into the setting.
            // If setting it throws, the default value is shown instead.
            try
            {
                slider.SetValueWithoutNotify(_cachedSetting.saveValue);
            }
            catch
            {
                Debug.LogWarning("value of setting is not inside Advanced Settings ranges - defaulting");
                slider.SetValueWithoutNotify(_cachedSetting.defaultValue);
            }

            try
            {
                UpdateLabels();
            }
            catch
            {
                //layout may rebuild before awake - updating the labels at that time causes an NRE
            }
        }

        public override void Reload()
        {
            if (_cachedSetting == null)
                return;

            // A row that no setting was given to stays as it is. The setting is pushed the saved
            // value first. The slider is then set without notify,
            // so ValueChanged does not fire a second time.
            OnValueChanged(_cachedSetting.saveValue);

            try
            {
                slider.SetValueWithoutNotify(_cachedSetting.saveValue);
            }
            catch
            {
                Debug.LogWarning("value of setting is not inside Advanced Settings ranges - defaulting");
                slider.SetValueWithoutNotify(_cachedSetting.defaultValue);
            }

            UpdateLabels();
        }

        /// <summary>
        /// Builds a value text and a range text per mode. With a culture set, that locale's
        /// Formatter supplies the number format.
        /// </summary>
        public void UpdateLabels()
        {
            string first = "", second = "";
            switch (_mode)
            {
                case NumberDisplayMode.Range:
                    // Range shows at most one decimal, e.g. 2.46 as 2.5, and the plain range such
                    // as 0 - 10.
                    first = slider.value.ToString($"0.#", string.IsNullOrWhiteSpace(_culture) ? null : LocalizationSettings.AvailableLocales.GetLocale(_culture).Formatter);
                    second = $"{_low} - {_high}";
                    break;
                case NumberDisplayMode.Percentage:
                    // Percentage treats the value as 0..100 and P0 multiplies back by 100: 45
                    // becomes 0.45 and shows as 45 %, with spacing and sign placement set by the
                    // culture.
                    first = (slider.value / 100.0f).ToString("P0", String.IsNullOrWhiteSpace(_culture) ? null : LocalizationSettings.AvailableLocales.GetLocale(_culture).Formatter); ;
                    second = $"{_low}% - {_high}%";
                    break;
                case NumberDisplayMode.FakePercentage:
                    // FakePercentage prints the value as a whole number with a literal percent
                    // sign, e.g. 45.6 shows as 46%.
                    first = $"{slider.value.ToString("N0", String.IsNullOrWhiteSpace(_culture) ? null : LocalizationSettings.AvailableLocales.GetLocale(_culture).Formatter)}%";
                    second = $"{_low}% - {_high}%";
                    break;
                case NumberDisplayMode.Value:
                    first = slider.value.ToString("N0", string.IsNullOrWhiteSpace(_culture) ? null : LocalizationSettings.AvailableLocales.GetLocale(_culture).Formatter);
                    second = $"{_low} - {_high}";
                    break;
                case NumberDisplayMode.Multiplier:

                    // Multiplier always uses one decimal in the current culture, e.g. 1.5 shows as
                    // 1.5 x and 2 as 2.0 x.
                    first = ($"{string.Format("{0:F1}", slider.value)} x");
                    second = $"{_low} - {_high}";
                    break;
            }

            // The entry-value label gets the first text whatever the culture.
            inputContainer.Q<Label>("entry-value").text = string.IsNullOrWhiteSpace(_culture) ? $"{first}" : $"{first}";

            if (!showLabel) return;
            // The range label is set only when showLabel is true, and it adds the bracketed range
            // only when a culture is set. For example, with range 0 to 2 it shows the value
            // followed by [0 - 2].
            holder.Q<Label>("range_range").text = string.IsNullOrWhiteSpace(_culture) ? $"{(first)}" : $"{(first)} <alpha=#ff> [{second}]";
        }

        public void OverrideNavigationMove(Vector2Int dir, NavigatorVE nav)
        {
            // The direction goes through the navigator's orientation inversion, and only its x
            // sign counts. Assigning slider.value notifies, so ValueChanged writes the setting;
            // for example, 0.95 plus step 0.1 with high 1 clamps to 1.
            switch (nav.InvertOrientation(dir).x)
            {
                case -1:
                    slider.value = Mathf.Clamp(slider.value - _step, _low, _high);
                    break;
                case 1:
                    slider.value = Mathf.Clamp(slider.value + _step, _low, _high);
                    break;
                default:
                    break;
            }
        }

        public new class UxmlFactory : UxmlFactory<SliderFloatSettingEntryVE, SliderFloatSettingEntryVETraits> { }

        public class SliderFloatSettingEntryVETraits : SettingEntryTraits
        {
            public UxmlFloatAttributeDescription LowValue = new UxmlFloatAttributeDescription() { name = "low-value" };
            public UxmlFloatAttributeDescription HighValue = new UxmlFloatAttributeDescription() { name = "high-value" };
            public UxmlFloatAttributeDescription ControllerStepSize = new UxmlFloatAttributeDescription() { name = "controller-step-size" };
            public UxmlEnumAttributeDescription<NumberDisplayMode> DisplayMode = new UxmlEnumAttributeDescription<NumberDisplayMode>() { name = "display-mode" };
            public UxmlStringAttributeDescription ValueCulture = new UxmlStringAttributeDescription() { name = "display-norm-override" };
            /// <summary>
            /// Copies each attribute from the bag into the row's fields. An absent attribute yields
            /// the description's default, which replaces the field default.
            /// </summary>
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                ((SliderFloatSettingEntryVE)ve)._low = LowValue.GetValueFromBag(bag, cc);
                ((SliderFloatSettingEntryVE)ve)._high = HighValue.GetValueFromBag(bag, cc);
                ((SliderFloatSettingEntryVE)ve)._step = ControllerStepSize.GetValueFromBag(bag, cc);
                ((SliderFloatSettingEntryVE)ve)._mode = DisplayMode.GetValueFromBag(bag, cc);
                ((SliderFloatSettingEntryVE)ve)._culture = ValueCulture.GetValueFromBag(bag, cc);
            }
        }
    }
}
