using System;
using System.Collections.Generic;

namespace UI.Settings
{
    /// <summary>
    /// Settings by name: values kept as stored, and the callbacks to run when a setting changes.
    /// </summary>
    public static class SettingsData
    {
        private static readonly Dictionary<string, object> _settings = new Dictionary<string, object>();

        public static readonly SettingCallbacks OnSettingCallbacks = new SettingCallbacks();

        /// <summary>
        /// The stored value of the setting; false when it was never stored or holds another type.
        /// </summary>
        public static bool RetrieveSetting<T>(string name, out T value)
        {
            if (_settings.TryGetValue(name, out object stored) && stored is T typed)
            {
                value = typed;
                return true;
            }
            value = default;
            return false;
        }

        /// <summary>
        /// Stores the value and runs the setting's callbacks.
        /// </summary>
        public static void StoreSetting<T>(string name, T value)
        {
            _settings[name] = value;
            OnSettingCallbacks.Raise(name);
        }

        /// <summary>
        /// The callbacks registered per setting name.
        /// </summary>
        public class SettingCallbacks
        {
            private readonly Dictionary<string, Action> _callbacks = new Dictionary<string, Action>();

            /// <summary>
            /// Registers the callback for the setting and runs it at once, so the current value
            /// (or the default when nothing is stored) is applied; returns the unregistering step.
            /// </summary>
            public Action DefaultIfEmpty(string name, Action callback)
            {
                _callbacks.TryGetValue(name, out Action current);
                _callbacks[name] = current + callback;
                callback();
                return () =>
                {
                    if (_callbacks.TryGetValue(name, out Action registered))
                    {
                        registered -= callback;
                        if (registered == null)
                            _callbacks.Remove(name);
                        else
                            _callbacks[name] = registered;
                    }
                };
            }

            public void Raise(string name)
            {
                if (_callbacks.TryGetValue(name, out Action callback))
                    callback?.Invoke();
            }
        }
    }
}
