using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public partial class PlatformIcon
{
    /// <summary>
    /// Whether the icon logs what it does; a log marked always is written regardless.
    /// </summary>
    public static bool LoggingEnabled;

    /// <summary>
    /// The icon's image, shown as the element's background.
    /// </summary>
    public Texture2D Background
    {
        get => style.backgroundImage.value.texture;
        set => style.backgroundImage = new StyleBackground(value);
    }

    public void Log(object message, bool always = false)
    {
        if (!always && !LoggingEnabled)
        {
            return;
        }

        if (message is IEnumerable<string> parts)
        {
            message = string.Join(" ", parts);
        }

        Debug.Log("PlatformIcon: " + message);
    }
}
