using System.Collections.Generic;

namespace PlatformAbstractionLayer
{
    public partial class User
    {
        /// <summary>
        /// The presence properties the game publishes for this user, by key.
        /// </summary>
        public readonly Dictionary<string, string> Properties = new Dictionary<string, string>();

        /// <summary>
        /// Sets a presence property; true when its value changed.
        /// </summary>
        public bool SetProperty(string key, string value)
        {
            if (Properties.TryGetValue(key, out string old) && old == value)
            {
                return false;
            }

            Properties[key] = value;
            return true;
        }

        /// <summary>
        /// Whether the properties changed since they were last published.
        /// </summary>
        public bool IsDirty { get; private set; }

        public void SetDirty() => IsDirty = true;
    }
}
