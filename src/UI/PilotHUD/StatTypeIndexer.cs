using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    /// <summary>
    /// How each stat type is shown in the HUD: its name and the class that gives its icon. Stat
    /// types without a registered style have none.
    /// </summary>
    public static class StatTypeIndexer
    {
        /// <summary>
        /// The look of one stat type.
        /// </summary>
        public class StatStyle
        {
            public string DisplayText;
            public string IconClass;

            public void StyleVisualElement(VisualElement element)
            {
                if (element != null && !string.IsNullOrEmpty(IconClass))
                {
                    element.AddToClassList(IconClass);
                }
            }
        }

        private static readonly Dictionary<int, StatStyle> _styles = new Dictionary<int, StatStyle>();

        public static void Register(int statType, string displayText, string iconClass)
        {
            _styles[statType] = new StatStyle { DisplayText = displayText, IconClass = iconClass };
        }

        public static StatStyle TryGetStyle(int statType)
        {
            return _styles.TryGetValue(statType, out var style) ? style : null;
        }
    }
}
