using System.Collections.Generic;

namespace UI.Core
{
    /// <summary>
    /// Named switches of the client (debug and view options such as "hide_remote"): the value
    /// last set under a name, or the caller's default.
    /// </summary>
    public static partial class Settings
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// The value set under the name when it is a T; the default otherwise.
        /// </summary>
        public static T GetSetting<T>(string name, T defaultValue)
        {
            return name != null && Values.TryGetValue(name, out object value) && value is T typed ? typed : defaultValue;
        }

        public static void SetSetting<T>(string name, T value)
        {
            Values[name] = value;
        }
    }
}
