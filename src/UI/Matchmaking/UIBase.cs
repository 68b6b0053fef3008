using System;

namespace UI.Matchmaking
{
    /// <summary>
    /// The prompts the matchmaking screens put in front of the player.
    /// </summary>
    public static partial class UIBase
    {
        /// <summary>
        /// The question waiting for an answer, or null.
        /// </summary>
        public static ConfirmPrompt PendingConfirm { get; private set; }

        /// <summary>
        /// Asks the player to confirm; onConfirm runs when the prompt is answered yes.
        /// </summary>
        public static void Confirm(string message, string subject, string confirmText, Action onConfirm)
        {
            PendingConfirm = new ConfirmPrompt(message, subject, confirmText, onConfirm);
        }

        /// <summary>
        /// A confirmation prompt: its text, the button's text and what a yes does.
        /// </summary>
        public class ConfirmPrompt
        {
            public readonly string Message;
            public readonly string Subject;
            public readonly string ConfirmText;
            public readonly Action OnConfirm;

            public ConfirmPrompt(string message, string subject, string confirmText, Action onConfirm)
            {
                Message = message;
                Subject = subject;
                ConfirmText = confirmText;
                OnConfirm = onConfirm;
            }
        }
    }
}
