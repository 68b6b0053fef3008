using System.Collections.Generic;

namespace Client.Player.Interactions
{
    /// <summary>
    /// A context info used as a game context: values set per key, and disposal of the instance.
    /// </summary>
    public partial class ContextInfo
    {
        /// <summary>
        /// The keys a game context holds values under.
        /// </summary>
        public enum Enum
        {
            Evt,
        }

        private readonly Dictionary<Enum, string> _contextValues = new Dictionary<Enum, string>();

        /// <summary>
        /// Sets the value under the key; false for an empty value, which is not kept.
        /// </summary>
        public bool TrySetContext(Enum key, string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            _contextValues[key] = value;
            return true;
        }

        /// <summary>
        /// Forgets the values and destroys the instance.
        /// </summary>
        public void Dispose()
        {
            _contextValues.Clear();
            Destroy(this);
        }
    }
}
