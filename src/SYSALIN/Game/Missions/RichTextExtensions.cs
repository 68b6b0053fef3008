using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Wraps a text in rich-text colour and size tags.
    /// </summary>
    public static class RichTextExtensions
    {
        public static string WithColor(this string text, Color color)
        {
            return $"<color=#{ColorUtility.ToHtmlStringRGBA(color)}>{text}</color>";
        }

        public static string WithSize(this string text, int size)
        {
            return $"<size={size}>{text}</size>";
        }
    }
}
