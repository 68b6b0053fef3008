/*
 * Shows a confirm-or-cancel dialog. OnSetup finds the buttons and labels by name and hooks the
 * buttons to OnConfirm and OnCancel, so it must run before ShowPopup. ShowPopup fills the text,
 * stores both callbacks and an audio key, and switches the visibility classes; either button runs
 * its callback, hides the popup and clears both callbacks, so a stored callback fires at most
 * once.
 */
using System;
using Gameplay.Utilities;
using UnityEngine.UIElements;

namespace UI.Core
{
    public class PopUpVE : SetupableVE
    {
        public const string POPUP_HIDDEN = "popup--visibility__hidden";
        public const string POPUP_VISIBLE = "popup--visibility__visible";
        public const string POPUP_CONTAINER = "popup--container";
        public const string POPUP_CONFIRM_BUTTON = "popup--confirmButton";
        public const string POPUP_CANCEL_BUTTON = "popup--cancelButton";
        public const string POPUP_HEADER = "popup--header";
        public const string POPUP_BODY = "popup--body";

        public Action confirmCallback;
        public Action cancelCallback;

        public Button confirmButton;
        public Button cancelbutton;
        public Label headerLabel;
        public Label bodyLabel;

        public string audioKey;

        public override void OnSetup()
        {
            confirmButton = this.Q<Button>(POPUP_CONFIRM_BUTTON);
            confirmButton.clicked += OnConfirm;
            cancelbutton = this.Q<Button>(POPUP_CANCEL_BUTTON);
            cancelbutton.clicked += OnCancel;
            headerLabel = this.Q<Label>(POPUP_HEADER);
            bodyLabel = this.Q<Label>(POPUP_BODY);
        }

        #region Callbacks

        /// <summary>
        /// The callback runs before Hide and the clearing, so a callback that opens another popup
        /// through ShowPopup has it hidden and its new callbacks cleared right after returning.
        /// </summary>
        public void OnConfirm()
        {
            confirmCallback?.Invoke();
            Hide();
            confirmCallback = null;
            cancelCallback = null;
        }

        public void OnCancel()
        {
            cancelCallback?.Invoke();
            Hide();
            confirmCallback = null;
            cancelCallback = null;
        }

        #endregion

        public void ShowPopup(string header, string body, Action confirmCallback, Action cancelCallback, string confirmationAudioKey = "OnClick")
        {
            headerLabel.text = header;
            bodyLabel.text = body;
            this.confirmCallback = confirmCallback;
            this.cancelCallback = cancelCallback;
            audioKey = confirmationAudioKey;
            AddToClassList(POPUP_VISIBLE);
            RemoveFromClassList(POPUP_HIDDEN);
        }

        /// <summary>
        /// Hide keeps the stored callbacks; only the button handlers clear them.
        /// </summary>
        public void Hide()
        {
            RemoveFromClassList(POPUP_VISIBLE);
            AddToClassList(POPUP_HIDDEN);
        }
    }
}
