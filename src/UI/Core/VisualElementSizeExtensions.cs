using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Sets an element's size in one call.
    /// </summary>
    public static class VisualElementSizeExtensions
    {
        /// <summary>
        /// Sets width and height in the mode's unit. With lockSize the minimum and maximum take the
        /// same values, so the layout cannot stretch or shrink the element.
        /// </summary>
        public static void SetSize(this VisualElement element, EVESizeMode mode, float width, float height, bool lockSize)
        {
            LengthUnit unit = mode == EVESizeMode.Percent ? LengthUnit.Percent : LengthUnit.Pixel;
            var w = new StyleLength(new Length(width, unit));
            var h = new StyleLength(new Length(height, unit));
            element.style.width = w;
            element.style.height = h;
            if (lockSize)
            {
                element.style.minWidth = w;
                element.style.maxWidth = w;
                element.style.minHeight = h;
                element.style.maxHeight = h;
            }
        }
    }
}
