using System.Collections.Generic;
using UnityEngine.UIElements;
using EventHandler = Opsive.Shared.Events.EventHandler;

namespace UI.Core.Audio
{
    /// <summary>
    /// One-shot UI sounds raised for an element through the global event bus ("HoverAudio",
    /// "ClickAudio", "ErrorAudio"); the provider owning the element's panel plays them. The last
    /// request per element is kept until the element is cleared.
    /// </summary>
    public static class AudioEvent
    {
        public const string HOVER_AUDIO = "HoverAudio";
        public const string CLICK_AUDIO = "ClickAudio";
        public const string ERROR_AUDIO = "ErrorAudio";

        public static readonly Dictionary<VisualElement, KeyValuePair<UIAudioEventRef.ESoundType, string>> LastRequests =
            new Dictionary<VisualElement, KeyValuePair<UIAudioEventRef.ESoundType, string>>();

        /// <summary>
        /// Raises the one-shot event for the element's panel.
        /// </summary>
        public static void Raise(VisualElement ve, string eventName, UIAudioEventRef.ESoundType type, string soundName)
        {
            if (ve == null)
            {
                return;
            }

            LastRequests[ve] = new KeyValuePair<UIAudioEventRef.ESoundType, string>(type, soundName);
            EventHandler.ExecuteEvent(eventName, type, soundName, ve.panel);
        }

        /// <summary>
        /// Forgets the requests of an element that leaves its panel.
        /// </summary>
        public static void Clear(VisualElement ve)
        {
            if (ve != null)
            {
                LastRequests.Remove(ve);
            }
        }
    }
}
