/*
 * Abstract base for a settings row: SetupContainers builds a left side with the name label and a
 * right side with a tooltip icon and the input container that subclasses fill after calling the
 * base. Subclasses bind a setting in Init and show its value in Reload. Focusing slides the row
 * sideways with DOTween and focuses its active element, unfocusing slides it back, and the UXML
 * traits set the setting and display names.
 */
using SYSALIN.Input;
using DG.Tweening;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using KeyBind = SYSALIN.Input.KeyBind;

namespace UI.Settings
{
    public abstract partial class SettingEntryVE : VisualElement, FocusableVE
    {
        public const string SETTINGS_LABEL = "settings-label";
        public const string SETTINGS_CONTAINER = "settings-input-container";
        public const string SETTINGS_ENTRY = "settings-entry";
        public const string SETTINGS_LABEL_MAX = "settings-label-max";
        public const string SETTINGS_LABEL_MIN = "settings-label-min";
        public const string SETTINGS_LABEL_NAME = "settings-label-name";
        public const string SETTINGS_TOOPTIP_ICON = "settings-tooltip-icon";

        public string settingName;

        public ISetting setting;
        public Label settingsLabel;
        public Label min;
        public Label max;
        public VisualElement inputContainer;
        /// <summary>
        /// Focused whenever the row is focused; a null element is skipped.
        /// </summary>
        public VisualElement activeElement;

        public Label tooltipIcon;
        public string TooltipSettingName;

        public string SettingName
        {
            get => settingName;
            set => settingName = value;
        }

        public string displayName;

        public string DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
                // Before SetupContainers has run there is no label, and SetupContainers later
                // takes its text from displayName.
                if (settingsLabel != null)
                    settingsLabel.text = value;
            }
        }

        public TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData> _tooltipManipulator;

        public void Selected(MouseDownEvent evt)
        {
            // Only a single click focuses; the second click of a double click does not.
            if (evt.clickCount == 1)
                Focus();
        }

        public virtual void SetupContainers()
        {
            settingsLabel = new Label(displayName);
            settingsLabel.AddToClassList(SETTINGS_LABEL);
            AddToClassList(SETTINGS_ENTRY);

            inputContainer = new VisualElement();
            inputContainer.AddToClassList(SETTINGS_CONTAINER);
            // Ignore keeps the container itself out of picking, while its children can still
            // receive pointer events.
            inputContainer.pickingMode = PickingMode.Ignore;

            var left = new VisualElement();
            left.AddToClassList("left");
            var right = new VisualElement();
            right.AddToClassList("right");

            left.Add(settingsLabel);

            tooltipIcon = new Label();
            tooltipIcon.AddToClassList(SETTINGS_TOOPTIP_ICON);

            right.Add(tooltipIcon);
            right.Add(inputContainer);

            Add(left);
            Add(right);
        }

        public abstract void Reload();
        public virtual void Init(ISetting setting) => this.setting = setting;

        /// <summary>
        /// Attaches the row's tooltip once and shows in it the tooltip text kept under the given
        /// setting name, titled with the row's name; a name without a tooltip text leaves the row
        /// as it is.
        /// </summary>
        public void AddOrUpdateTooltip(string settingName)
        {
            if (!SettingsTooltipsList.Tooltips.TryGetValue(settingName, out var text))
                return;

            // The tooltip is attached once; later calls only replace what it shows.
            _tooltipManipulator ??= this.AttachTooltip(new ContextInfoTooltipVE());
            // The title is the display name at the time of the call, so a later rename does not
            // reach it.
            _tooltipManipulator.hoverData = new ContextHoverData { Label = displayName, Text = text.String };
        }

        public void OnFocused(NavigatorVE nav)
        {
            // Deferred by one millisecond, and skipped entirely while the time scale is zero.
            schedule.Execute(() =>
            {
                // Repeated safety check
                if (Time.timeScale == 0)
                    return;

                // Finishes any tween still running on this row before starting the next, so the
                // two never fight over the translate.
                DOTween.Complete(this);

                // Tweens the row's x offset to MapButtonSelectedOffset, taking the curve's y as
                // the tween duration.
                DOTween.To(() => new Vector3(this.style.translate.value.x.value, this.style.translate.value.y.value, this.style.translate.value.z), value => this.style.translate = new Translate(value.x, value.y, value.z), new Vector3(MapConstants.MapButtonSelectedOffset, 0, 0), MapConstants.MapButtonSelectedAnimCurve.y).SetTarget(this);
            }).ExecuteLater(1);

            // Focus moves to the active element at once, not after the deferred animation.
            activeElement?.Focus();
        }

        public void OnUnfocused(NavigatorVE nav)
        {
            schedule.Execute(() =>
            {
                // Repeated safety check
                if (Time.timeScale == 0)
                    return;

                DOTween.Complete(this);

                // Slides the row back to zero offset with the same duration.
                DOTween.To(() => new Vector3(this.style.translate.value.x.value, this.style.translate.value.y.value, this.style.translate.value.z), value => this.style.translate = new Translate(value.x, value.y, value.z), Vector3.zero, MapConstants.MapButtonSelectedAnimCurve.y).SetTarget(this);
            }).ExecuteLater(1);
        }

        public class SettingEntryTraits : VisualElement.UxmlTraits
        {
            public UxmlStringAttributeDescription SettingName = new UxmlStringAttributeDescription { name = "setting-name" };
            public UxmlStringAttributeDescription DisplayName = new UxmlStringAttributeDescription { name = "display-name" };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                var ate = (SettingEntryVE)ve;

                ate.SettingName = SettingName.GetValueFromBag(bag, cc);
                ate.DisplayName = DisplayName.GetValueFromBag(bag, cc);
            }
        }
    }
}
