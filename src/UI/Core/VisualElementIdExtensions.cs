using System.Runtime.CompilerServices;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>Identity helpers for elements.</summary>
    public static class VisualElementIdExtensions
    {
        /// <summary>An id that stays the element's for its lifetime, to key its tweens by.</summary>
        public static int GetInstanceID(this VisualElement element)
        {
            return RuntimeHelpers.GetHashCode(element);
        }
    }
}
