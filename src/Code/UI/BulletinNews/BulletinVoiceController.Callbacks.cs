using System;
using System.Collections.Generic;

namespace Code.UI.BulletinNews
{
    public partial class BulletinVoiceController
    {
        /// <summary>
        /// Callbacks handed out by name through GetCallback, run when a line's sound starts.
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

        public void Play(string voiceKey)
        {
            PlaySpeakerEvent(voiceKey, _ => { }, false);
        }

        /// <summary>
        /// Plays the line and runs the callback registered under callbackName when it starts.
        /// </summary>
        public void Play(string voiceKey, string callbackName)
        {
            _namedCallbacks.TryGetValue(callbackName, out var callback);
            PlaySpeakerEvent(voiceKey, key => callback?.Invoke(key), false);
        }
    }
}
