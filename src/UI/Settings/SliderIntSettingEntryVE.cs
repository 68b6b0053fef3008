/*
 * A settings row holding a SliderInt bound to an IntSetting. Init builds the slider on first use,
 * applies the UXML range, shows the saved value with a fallback to the default, shows validation
 * and registers with the tooltip controller. Reload pushes the saved value back and validates
 * again. UpdateLabels either writes value text or, in the WithSteps modes, rebuilds a row of step
 * buttons whose filled squares mark values up to the current one. Controller moves step within the
 * UXML range.
 */
using FMODUnity;
using Gameplay;
using Opsive.Shared.Input;
using UI.Core;
using UI.Settings;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.UIElements.Experimental;

namespace UI.Settings
{
    public class SliderIntSettingEntryVE : SettingEntryVE, MoveOverrideVE
    {
        public int LowValue { get; set; }
        public int HighValue { get; set; }
        public int ControllerStepSize { get; set; }
        public NumberDisplayMode DisplayMode { get; set; }
        public const string SETTINGS_ENTRY_TYPE_SLIDER = "settings-entry-type__slider";
        public const string SETTINGS_SLIDER = "settings-slider";

        public SliderInt slider;
        public int _low = 0;
        public int _high = 0;
        /// <summary>
        /// Controller step from UXML. The WithSteps buttons use the bound setting's own step and
        /// minimum instead.
        /// </summary>
        public int _step = 10;
        public NumberDisplayMode _mode = NumberDisplayMode.Range;

        /// <summary>
        /// The setting of Init as an int setting; null when Init got another kind.
        /// </summary>
        public IntSetting _cachedSetting;

        /// <summary>
        /// Writes the slider's new value into the setting.
        /// </summary>
        public void OnValueChanged(int value)
        {
            _cachedSetting?.SetValue(value);
        }

        public enum NumberDisplayMode
        {
            Range,
            Value,
            RangeWithSteps,
            ValueWithSteps
        }

        public override void SetupContainers()
        {
            base.SetupContainers();

            if (TrySetupContainers(out VisualElement ve))
            {
                /*******************************************/

                slider = SettingsToolkit.CreateSliderInt(0, 100, SettingsToolkit.SettingsMinSliderWidths, SettingsToolkit.SettingsMaxSliderWidths);
                slider.AddToClassList(SETTINGS_SLIDER);

                /*******************************************/

                slider.showInputField = false;

                // The built-in input field is hidden just above, so the row's labels are the only
                // display of the number.
                slider.RegisterValueChangedCallback(ValueChanged);

                inputContainer.Add(slider);
                inputContainer.EnableInClassList(SETTINGS_ENTRY_TYPE_SLIDER, true);
            }
        }


        public void ValueChanged(ChangeEvent<int> evt)
        {
            OnValueChanged(evt.newValue);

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
            if (slider == null)
                SetupContainers();
            base.Init(s);
            _cachedSetting = s as IntSetting;

            slider.lowValue = _low;
            slider.highValue = _high;

            // If setting the saved value throws, the default value is shown instead.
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

            // Visuals are first reset to valid, then show the setting's own validation result and
            // message.
            SetValidationVisuals(true);
            var result = s.Validate();
            SetValidationVisuals(result.valid, result.message);

            SettingsTooltipController.Register(this);
        }

        /// <summary>
        /// Shows the saved value again; a row that no setting was given to stays as it is.
        /// </summary>
        public override void Reload()
        {
            if (_cachedSetting == null)
                return;

            // The saved value goes into the setting before the slider is set without notify, so
            // the change callback does not run a second time.
            OnValueChanged(_cachedSetting.saveValue);
            slider.SetValueWithoutNotify(_cachedSetting.saveValue);

            UpdateLabels();

            var result = _cachedSetting.Validate();
            SetValidationVisuals(result.valid, result.message);
        }

        public void UpdateLabels()
        {
            string first = "", second = "";
            switch (_mode)
            {
                case NumberDisplayMode.Range:
                // Range modes show the UXML range. Value modes show the setting's min and max when
                // one is bound, and the UXML range otherwise.
                case NumberDisplayMode.RangeWithSteps:

                    first = ($"{slider.value}");
                    second = ($"{_low} - {_high}");

                    break;
                case NumberDisplayMode.Value:
                case NumberDisplayMode.ValueWithSteps:

                    first = ($"{slider.value}");
                    second = _cachedSetting != null ? $"{_cachedSetting.min} - {_cachedSetting.max}" : $"{_low} - {_high}";

                    break;
            }

            // Plain modes write text labels, and the range label gets the value only when
            // showLabel is set.
            if (_mode != NumberDisplayMode.ValueWithSteps && _mode != NumberDisplayMode.RangeWithSteps)
            {
                inputContainer.Q<Label>("entry-value").text = $"{first}";
                if (showLabel) holder.Q<Label>("range_range").text = $"{(first)} <alpha=#ff>";
            }
            else
            {
                // Every Button under holder is removed before the rebuild, so repeated updates do
                // not stack buttons.
                foreach (var c in holder.Query<Button>().Build().ToList())
                {
                    c.RemoveFromHierarchy();
                }

                int step = _step;
                int start = _low;

                // A bound setting's step and minimum replace the UXML ones, while the loop still
                // stops at the slider's highValue.
                if (_cachedSetting != null)
                {
                    step = _cachedSetting.step;
                    start = _cachedSetting.min;
                }

                int index = 1;
                // One button per step from start through highValue. For example, start 0, step 25
                // and high 100 make five buttons, bp_1 to bp_5, for 0, 25, 50, 75 and 100; at
                // value 50 the first three are filled.
                for (int i = start; i <= slider.highValue; i += step)
                {
                    // Each button captures its own copy of i, so pressing it sets that step's
                    // value rather than the loop's final one.
                    int stepValue = i;
                    Button stepButton = new Button(() =>
                    {
                        // The slider is set without notify, and a pooled ChangeEvent is passed to
                        // ValueChanged by hand; this writes the setting and rebuilds the labels
                        // and buttons.
                        slider.SetValueWithoutNotify(stepValue);

                        using (var changeEvent = ChangeEvent<int>.GetPooled(stepValue, stepValue))
                            ValueChanged(changeEvent);
                    });

                    if (i <= slider.value)
                    {
                        stepButton.text = "<size=135%>■</size>";
                    }
                    else
                    {
                        stepButton.text = "<size=135%>□</size>";
                    }

                    stepButton.name = $"bp_{index}";
                    stepButton.AddToClassList("base-button-nobackground");
                    stepButton.AddToClassList("base-button-nobackground-focusable");
                    stepButton.AddToClassList("base-button-no-colour");

                    // Buttons are added to range_slider, while the removal above searched the
                    // whole holder.
                    holder.Q("range_slider").Add(stepButton);
                    index++;
                }
            }

        }

        public void OverrideNavigationMove(Vector2Int dir, NavigatorVE nav)
        {
            // Moves by the UXML _step, not the setting's step, clamped to _low.._high; for
            // example, 95 plus 10 with high 100 gives 100.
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

        public new class UxmlFactory : UxmlFactory<SliderIntSettingEntryVE, IntSliderSettingEntryTraits> { }

        public class IntSliderSettingEntryTraits : SettingEntryTraits
        {
            public UxmlIntAttributeDescription LowValue = new UxmlIntAttributeDescription() { name = "low-value" };
            public UxmlIntAttributeDescription HighValue = new UxmlIntAttributeDescription() { name = "high-value" };
            public UxmlIntAttributeDescription ControllerStepSize = new UxmlIntAttributeDescription() { name = "controller-step-size" };
            public UxmlEnumAttributeDescription<NumberDisplayMode> DisplayMode = new UxmlEnumAttributeDescription<NumberDisplayMode>() { name = "display-mode" };
            /// <summary>
            /// Copies each attribute from the bag into the row's fields. An absent attribute yields
            /// the description's default, which replaces the field default.
            /// </summary>
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                ((SliderIntSettingEntryVE)ve)._low = LowValue.GetValueFromBag(bag, cc);
                ((SliderIntSettingEntryVE)ve)._high = HighValue.GetValueFromBag(bag, cc);
                ((SliderIntSettingEntryVE)ve)._step = ControllerStepSize.GetValueFromBag(bag, cc);
                ((SliderIntSettingEntryVE)ve)._mode = DisplayMode.GetValueFromBag(bag, cc);
            }
        }
    }
}
