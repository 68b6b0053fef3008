using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Sets one class on many elements at once: on for true, off for false, and flipped on each
    /// element for null.
    /// </summary>
    public static class Toggler
    {
        public static void ToggleClass(IEnumerable<VisualElement> elements, bool? state, string className)
        {
            foreach (VisualElement element in elements)
            {
                if (state.HasValue)
                    element.EnableInClassList(className, state.Value);
                else
                    element.ToggleInClassList(className);
            }
        }
    }
}
