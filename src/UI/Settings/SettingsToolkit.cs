using UnityEngine.UIElements;

namespace UI.Settings
{
    /// <summary>
    /// Builds the controls of settings rows with the settings panel's common sizes.
    /// </summary>
    public static class SettingsToolkit
    {
        /// <summary>
        /// Narrowest and widest a settings slider is laid out, in pixels.
        /// </summary>
        public const float SettingsMinSliderWidths = 200f;
        public const float SettingsMaxSliderWidths = 400f;

        public static Slider CreateSlider(float lowValue, float highValue, float minWidth, float maxWidth)
        {
            var slider = new Slider(lowValue, highValue);
            SetWidths(slider, minWidth, maxWidth);
            return slider;
        }

        public static SliderInt CreateSliderInt(int lowValue, int highValue, float minWidth, float maxWidth)
        {
            var slider = new SliderInt(lowValue, highValue);
            SetWidths(slider, minWidth, maxWidth);
            return slider;
        }

        public static void SetWidths(VisualElement element, float minWidth, float maxWidth)
        {
            element.style.minWidth = minWidth;
            element.style.maxWidth = maxWidth;
        }
    }
}
