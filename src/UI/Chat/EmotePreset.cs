using System;
using FMODUnity;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Chat
{
    /// <summary>
    /// A chat emote: a message holding "[description]" shows the emote's picture beside it,
    /// sized and laid out by its tags, and plays its sound.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Chat/EmotePreset")]
    public class EmotePreset : ScriptableObject
    {
        /// <summary>
        /// The word typed between brackets; matched without regard to case.
        /// </summary>
        public string description;

        public Texture2D emote;

        public EventReference sound;

        public EmoteTags tags = new EmoteTags();

        /// <summary>
        /// How the picture is laid out on the message's emote element.
        /// </summary>
        [Serializable]
        public class EmoteTags
        {
            public float height;
            public float width;

            /// <summary>
            /// The element's flex basis, less the 5 pixels of margin the log adds.
            /// </summary>
            public float size;

            public StyleBackgroundRepeat repeat;
            public BackgroundSize bgSize;
        }
    }
}
