using UnityEngine;

namespace UI.Core
{
    /// <summary>
    /// Colours shared by the UI elements: the light theme colour (as an HTML string) and the
    /// colour of an informational, unlit element.
    /// </summary>
    public static class StaticConsts
    {
        public const string COLOR_LIGHT = "#FFFFFF";

        public static readonly Color g_INFO_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);
    }
}
