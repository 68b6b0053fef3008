using System;
using System.Runtime.CompilerServices;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Keeps labels from shrinking as their text changes: each label remembers the widest text it
    /// was given, and its minimum width holds that text. Also runs work once an element is laid out.
    /// </summary>
    public static class LabelTextExtensions
    {
        private static readonly ConditionalWeakTable<Label, string> _maxTexts = new ConditionalWeakTable<Label, string>();

        /// <summary>
        /// Runs the action on the element's next scheduler pass when it is in a panel, and at once
        /// otherwise.
        /// </summary>
        public static void ScheduleOrRunWithDelay(this VisualElement element, Action action)
        {
            if (element.panel != null)
            {
                element.schedule.Execute(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Makes the text the label's widest text and sets its minimum width to hold it.
        /// </summary>
        public static void SetMaxText(this Label label, string text)
        {
            _maxTexts.Remove(label);
            _maxTexts.Add(label, text);
            label.style.minWidth = MeasureWidth(label, text);
        }

        /// <summary>
        /// Keeps the current text as the widest text when it is wider than the one kept.
        /// </summary>
        public static void TrackMaxText(this Label label)
        {
            if (label.text == null)
                return;

            if (!_maxTexts.TryGetValue(label, out var maxText) || MeasureWidth(label, label.text) > MeasureWidth(label, maxText))
            {
                label.SetMaxText(label.text);
            }
        }

        private static float MeasureWidth(Label label, string text)
        {
            return label.MeasureTextSize(text ?? string.Empty, 0, MeasureMode.Undefined, 0, MeasureMode.Undefined).x;
        }
    }
}
