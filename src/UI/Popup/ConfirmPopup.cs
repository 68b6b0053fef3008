/*
 * A two-button popup that shows a title, a body and an optional icon, and runs one of two
 * callbacks. Show fills in the texts, stores both callbacks and opens the popup. Confirm invokes
 * the accept callback and exits. Cancel goes through the base Canceled.
 */
using System;
using Client.Player.Interactions;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using ContextInfo = Client.Player.Interactions.ContextInfo;

namespace UI.Popup
{
	public class ConfirmPopup : Popup
	{
		public Button ConfirmButton;
		public Button CancelButton;
		
		public Label Header;
		public Label BodyLabel;
		
		public VisualElement _icon;
		
		public event Action OnConfirmed;

		/// <summary>
		/// The popup's layout holds its navigator, the header and body labels, the confirm and
		/// cancel buttons and the icon.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			var root = doc.rootVisualElement;
			popupNav = root.Q<NavigatorVE>();
			Header = root.Q<Label>("header");
			BodyLabel = root.Q<Label>("body");
			ConfirmButton = root.Q<Button>("confirm");
			CancelButton = root.Q<Button>("cancel");
			
			RegisterButtonNAction(ConfirmButton, Confirmed);
			RegisterButtonNAction(CancelButton, Canceled);

			_icon = doc.rootVisualElement.Q<VisualElement>("Icon");
		}

		public virtual void Confirmed()
		{
			OnConfirmed?.Invoke();
			OnExit();
		}

		public virtual void Show(string title, string body, Action acceptCallback, Action cancelCallback = null, UnityEngine.Sprite icon = null)
		{
			Initialize();
			// Assignment replaces earlier subscribers, so each Show holds only the callbacks it
			// was given.
			OnConfirmed = acceptCallback;
			OnCanceled = cancelCallback;
			
			Header.text = title;
			BodyLabel.text = body;
			SetIcon(icon);
			Open();
		}

		public virtual void Show(ContextInfo context, Action acceptCallback, Action cancelCallback = null, UnityEngine.Sprite icon = null)
		{
			if(context is ConfirmContext confirmContext)
				Show(confirmContext.Title, confirmContext.Body, acceptCallback, cancelCallback, icon);
			else
			{
				Debug.LogError("Invalid context");
				// Any other context type still opens the popup, with the texts from the previous
				// Show.
				Open();
			}
		}

		public void SetIcon(UnityEngine.Sprite icon)
		{

			if (icon == null)
			{
				// Hiding by visible keeps the icon's layout space, so the rest of the layout does
				// not shift.
				_icon.visible = false;
			}
			else
			{
				_icon.visible = true;
				_icon.style.backgroundImage = new StyleBackground(icon);
			}
		}
	}
}
