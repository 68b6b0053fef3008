using System;

namespace UI.Matchmaking
{
    public static partial class UIBase
    {
        /// <summary>
        /// The text prompt waiting for an answer, or null.
        /// </summary>
        public static TextPrompt PendingTextField { get; private set; }

        /// <summary>
        /// Asks the player for a line of text, starting from the given text; onConfirm runs when
        /// the prompt is answered (the typed text is the prompt's Text).
        /// </summary>
        public static void TextField(string text, string title, string confirmText, Action onConfirm)
        {
            PendingTextField = new TextPrompt(text, title, confirmText, onConfirm);
        }

        /// <summary>
        /// A text prompt: its title, the text typed so far, the button's text and what answering does.
        /// </summary>
        public class TextPrompt
        {
            public readonly string Title;
            public readonly string ConfirmText;
            public readonly Action OnConfirm;
            public string Text;

            public TextPrompt(string text, string title, string confirmText, Action onConfirm)
            {
                Text = text ?? string.Empty;
                Title = title;
                ConfirmText = confirmText;
                OnConfirm = onConfirm;
            }
        }
    }
}
