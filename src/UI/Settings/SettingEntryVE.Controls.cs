using System;
using UnityEngine.UIElements;

namespace UI.Settings
{
    /// <summary>
    /// The control side of a settings row: the holder of the value labels, the validation look,
    /// the row's hidden class and its clean-up.
    /// </summary>
    public abstract partial class SettingEntryVE : IDisposable
    {
        public const string SETTINGS_ENTRY_HIDDEN = "settings-entry--hidden";
        public const string SETTINGS_ENTRY_INVALID = "settings-entry--invalid";

        /// <summary>
        /// Holds the row's value and range labels and, in step modes, its step buttons.
        /// </summary>
        public VisualElement holder;

        /// <summary>
        /// Whether the value is also written into the holder's range label.
        /// </summary>
        public bool showLabel;

        /// <summary>
        /// The tooltip text as it was when the panel opened, put back when changes are dropped.
        /// </summary>
        public string cachedTooltipText;

        public bool _containersReady;

        /// <summary>
        /// True the first time only, handing out the container the row's control goes into, so
        /// the control is made once; the holder with its value label (entry-value) and range label
        /// (range_range) is made into it then.
        /// </summary>
        public bool TrySetupContainers(out VisualElement container)
        {
            container = inputContainer;
            if (_containersReady || inputContainer == null)
                return false;

            _containersReady = true;
            holder = new VisualElement();
            holder.Add(new Label { name = "entry-value" });
            holder.Add(new Label { name = "range_range" });
            inputContainer.Add(holder);
            return true;
        }

        /// <summary>
        /// Marks the row invalid and shows the message on the tooltip icon; a valid row clears
        /// both.
        /// </summary>
        public void SetValidationVisuals(bool valid, string message = null)
        {
            EnableInClassList(SETTINGS_ENTRY_INVALID, !valid);
            if (tooltipIcon != null)
                tooltipIcon.tooltip = valid ? string.Empty : message ?? string.Empty;
        }

        public void Dispose()
        {
            _tooltipManipulator?.Dispose();
            _tooltipManipulator = null;
        }
    }
}
