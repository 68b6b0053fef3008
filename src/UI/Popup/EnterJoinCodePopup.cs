/*
 * A confirm popup with a text field for a group join code. Confirm is enabled only while the field
 * holds at least six characters. The parameterless Show passes the group join handler as the
 * accept callback. Both Show overrides take the icon from the confirm button's background, and the
 * field is emptied on every visibility change.
 */
using System;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using ContextInfo = Client.Player.Interactions.ContextInfo;

namespace UI.Popup
{
	public class EnterJoinCodePopup : ConfirmPopup
	{
		public TextField _codeField;

		public override void OnInitialize()
		{
			base.OnInitialize();
			_codeField = doc.rootVisualElement.Q<TextField>("TextField");
			_codeField.RegisterValueChangedCallback(OnCodeFieldValueChanged);
			_codeField.RegisterCallback<FocusInEvent>(TextFieldFocus);
		}

		public override void Confirmed()
		{
			// Adds clearing of the field to the event before base.Confirmed invokes it, so the
			// clear runs after the accept callback.
			OnConfirmed += () => _codeField.value = "";
			base.Confirmed();
		}

		public void Show()
		{
			Show("Join Group", "Enter the 6 character join code.", PLAYFAB.PlayfabManager.JoinGroup);
		}

		public override void Show(string title, string body, Action acceptCallback, Action cancelCallback = null, UnityEngine.Sprite icon = null)
		{
			// Initialize runs first because ConfirmButton, read below, is looked up in
			// OnInitialize.
			Initialize();
			if(icon)
				Debug.LogWarning("Attempting to change icon from invite popup. Not valid.");
			
			base.Show(title, body, acceptCallback, cancelCallback, ConfirmButton.style.backgroundImage.value.sprite);
		}

		public override void Show(ContextInfo context, Action acceptCallback, Action cancelCallback = null, UnityEngine.Sprite icon = null)
		{
			if(icon)
				Debug.LogWarning("Attempting to change icon from invite popup. Not valid.");
			
			base.Show(context, acceptCallback, cancelCallback, ConfirmButton.style.backgroundImage.value.sprite);
		}

		public override void SetVisibility(bool visible)
		{
			_codeField.value = "";
			
			base.SetVisibility(visible);
		}

		public void TextFieldFocus(FocusInEvent evt)
		{
			var field = (evt.target as TextField);
			field?.SelectAll();
		}

		public void SetText(string text)
		{
			_codeField.value = text;
		}

		public void OnCodeFieldValueChanged(ChangeEvent<string> evt)
		{
			OnCodeFieldChanged(evt.newValue);
		}
		
		public void OnCodeFieldChanged(string newValue)
		{
			// Example: "AB12" (4 characters) disables confirm; "AB12CD" (6 characters) enables it.
			if(string.IsNullOrEmpty(newValue) || newValue.Length < 6)
			{
				ConfirmButton.SetEnabled(false);
			}
			else
			{
				ConfirmButton.SetEnabled(true);
			}

			// On WebGL, typing a lone "?" replaces the field with the current group's ID, or "N/A"
			// when there is no group.
			if (newValue == "?" && Application.platform == RuntimePlatform.WebGLPlayer)
			{
				SetText(GroupID.Group != null ? GroupID.Group.ID : "N/A");
			}
		}
	}
}
