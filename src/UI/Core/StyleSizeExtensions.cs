using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Sets a size that the layout may not stretch: width (or height), its minimum and its maximum
    /// all take the value, in the given unit. A limit that is a number caps the value.
    /// </summary>
    public static class StyleSizeExtensions
    {
        public static void SetWidthClamped(this IStyle style, StyleLength size, StyleLength limit, LengthUnit unit)
        {
            StyleLength value = Clamp(size, limit, unit);
            style.width = value;
            style.minWidth = value;
            style.maxWidth = value;
        }

        public static void SetHeightClamped(this IStyle style, StyleLength size, StyleLength limit, LengthUnit unit)
        {
            StyleLength value = Clamp(size, limit, unit);
            style.height = value;
            style.minHeight = value;
            style.maxHeight = value;
        }

        private static StyleLength Clamp(StyleLength size, StyleLength limit, LengthUnit unit)
        {
            float v = size.value.value;
            float max = limit.value.value;
            if (!float.IsNaN(max) && v > max)
            {
                v = max;
            }
            return new StyleLength(new Length(v, unit));
        }
    }
}
