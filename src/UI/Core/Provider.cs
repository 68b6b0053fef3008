using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Gives an element the look of a reward: its icon as the background.
    /// </summary>
    public class Provider
    {
        public Sprite Icon;

        public Provider(Sprite icon)
        {
            Icon = icon;
        }

        /// <summary>
        /// Shows the icon as the element's background.
        /// </summary>
        public void Apply(VisualElement element)
        {
            element.style.backgroundImage = new StyleBackground(Icon);
        }
    }
}
