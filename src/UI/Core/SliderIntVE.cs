using System;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// A whole-number slider element: keeps its value and tells listeners when it is set.
    /// </summary>
    public class SliderIntVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<SliderIntVE, UxmlTraits> { }

        public int value;

        public event Action<int> OnValueChanged;

        /// <summary>
        /// Sets the value; with notify the listeners hear of it.
        /// </summary>
        public void Set(int newValue, bool notify)
        {
            value = newValue;
            if (notify)
            {
                OnValueChanged?.Invoke(newValue);
            }
        }
    }
}
