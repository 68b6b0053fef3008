using System;
using System.Collections.Generic;

namespace Code.UI.BulletinNews
{
    public partial class BulletinVoiceController
    {
        /// <summary>
        /// Callbacks handed out by name through GetCallback, run with the voice key once a line
        /// has ended.
        /// </summary>
        public readonly Dictionary<string, Action<string>> _namedCallbacks = new Dictionary<string, Action<string>>();

        /// <summary>
        /// Registers the callback under its method's name and hands back that name; null for no
        /// callback.
        /// </summary>
        public string GetCallback(Action<string> callback)
        {
            if (callback == null)
                return null;
            var name = callback.Method.Name;
            _namedCallbacks[name] = callback;
            return name;
        }

        /// <summary>
        /// Plays the line with nothing to run when it ends.
        /// </summary>
        public void Play(string voiceKey)
        {
            EndedCallback = null;
            PlaySpeakerEvent(voiceKey, _ => { }, false);
        }

        /// <summary>
        /// Plays the line and runs the callback registered under callbackName, with the voice
        /// key, when the line ends.
        /// </summary>
        public void Play(string voiceKey, string callbackName)
        {
            _namedCallbacks.TryGetValue(callbackName, out var callback);
            EndedCallback = () => callback?.Invoke(voiceKey);
            PlaySpeakerEvent(voiceKey, _ => { }, false);
        }
    }
}
