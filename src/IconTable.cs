using System.Collections.Generic;

/// <summary>
/// The icons texts show for input buttons.
/// </summary>
public static class IconTable
{
    public static readonly GamepadIcons Gamepad = new GamepadIcons();

    /// <summary>
    /// Gamepad icon tags and what each is drawn as on the connected controller.
    /// </summary>
    public class GamepadIcons
    {
        /// <summary>
        /// Puts in place of each gamepad icon tag its drawing for the connected controller: the
        /// PlayStation or the Xbox set, over the common one.
        /// </summary>
        public string ReplaceAllGamepadIconTags(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            text = Replace(text, CGInput.PlayStation ? LocalizationExtensions.PlaystationTextIcons : LocalizationExtensions.XboxTextIcons);
            return Replace(text, LocalizationExtensions.GamepadTextIcons);
        }

        private static string Replace(string text, Dictionary<string, string> icons)
        {
            if (icons == null) return text;
            foreach (var icon in icons)
            {
                text = text.Replace(icon.Key, icon.Value);
            }
            return text;
        }
    }
}
