using System;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The player's custom key bindings as saved with the profile: the binding overrides of the
    /// input actions, as the input system writes them out.
    /// </summary>
    [Serializable]
    public class KeyStorage
    {
        public static KeyStorage Instance { get; } = new KeyStorage();

        public string bindingOverrides;
    }
}
