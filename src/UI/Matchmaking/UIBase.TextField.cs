using System;
using UI.Popup;

namespace UI.Matchmaking
{
    public static partial class UIBase
    {
        /// <summary>
        /// Asks the player for a code in the menus' join-code prompt, with the given title and
        /// confirm button, starting from the given text; onConfirm gets the code typed once it is
        /// confirmed.
        /// </summary>
        public static void TextField(string text, string title, string confirmText, Action<string> onConfirm)
        {
            var popup = MenuScreenController.Instance.FindScreen<EnterJoinCodePopup>();
            MenuScreenController.Instance.ShowEnterJoinCodePopup();
            popup.Show(title, string.Empty, () => onConfirm(popup._codeField.value));
            popup.ConfirmButton.text = confirmText;
            popup.SetText(text);
            popup.OnCodeFieldChanged(popup._codeField.value);
        }
    }
}
