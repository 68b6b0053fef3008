using System.Runtime.CompilerServices;

namespace Gameplay.Chat
{
    /// <summary>
    /// TextChat hidden: at start, and when the player transitions (the chat closes with the place
    /// the player leaves).
    /// </summary>
    public partial class TextChat
    {
        /// <summary>
        /// Closes the chat without touching its aspect driver (Awake hides the chat before that
        /// driver exists).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Hide()
        {
            _chatOpened = false;
            EnableUI(false);
            DisableChatInput();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTransition()
        {
            if (_chatOpened)
            {
                HideChat();
            }
        }
    }
}
