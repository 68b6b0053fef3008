using UI.Chat;
using UnityEngine.UIElements;

namespace Gameplay.Chat
{
    /// <summary>
    /// TextChatVE's focus as the chat's input handling reads it.
    /// </summary>
    public static class TextChatVEExtensions
    {
        /// <summary>
        /// Whether something on the chat's panel other than its input field has focus (the terminal
        /// the chat is shown beside).
        /// </summary>
        public static bool TerminalIsFocused(this TextChatVE chat)
        {
            Focusable focused = chat?.focusController?.focusedElement;
            return focused != null && focused != chat.inputField;
        }
    }
}
