using System;

namespace Gameplay
{
    /// <summary>
    /// The link between the game's options and the gameplay code: raises OnOptionChange with the
    /// option's name and its new state whenever an option is switched.
    /// </summary>
    public static class connection
    {
        public static event Action<string, bool> OnOptionChange;

        public static void ChangeOption(string option, bool enabled)
        {
            OnOptionChange?.Invoke(option, enabled);
        }
    }
}
