/*
 * Drives a popup with accept, deny and link buttons. Show stores one callback per answer and sets
 * the texts. Either answer runs its callback, clears both events and pops the popup off its
 * navigator. The link button opens Link without closing the popup.
 */
using System;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Popup
{
	public partial class LinkPopupController : MonoBehaviour
	{
		public int Version;
		public string Link;

		public event Action OnConfirmed;
		public event Action OnDenied;

		public UIDocument doc;

		public Button accept;
		public Button deny;
		public Button link;

		public Label header;
		public Label bodyLabel;

		public NavigatorVE popupNav;

		/// <summary>
		/// Takes the popup's buttons, texts and navigator from its document by name.
		/// </summary>
		public void Awake()
		{
			var root = doc.rootVisualElement;
			popupNav = root.Q<NavigatorVE>("link-popup-nav");
			accept = root.Q<Button>("accept");
			deny = root.Q<Button>("deny");
			link = root.Q<Button>("link");
			header = root.Q<Label>("header");
			bodyLabel = root.Q<Label>("body");
			accept.AddManipulator(new Clickable(Confirmed));
			deny.AddManipulator(new Clickable(Denied));
			link.AddManipulator(new Clickable(OpenLink));
		}

		public void Confirmed()
		{
			OnConfirmed?.Invoke();
			// Clearing both events stops a later Show from also running this Show's callbacks.
			OnConfirmed = null;
			OnDenied = null;
			
			accept.Unfocus();
			popupNav.PopCurrent();
		}

		public void Denied()
		{
			OnDenied?.Invoke();
			OnConfirmed = null;
			OnDenied = null;
			
			deny.Unfocus();
			popupNav.PopCurrent();
		}

		public void OpenLink()
		{
			link.Unfocus();
			Application.OpenURL(Link);
		}

		public void Show(string title, string body, Action acceptCallback, Action cancelCallback = null)
		{
			// Assignment replaces, rather than adds to, any callbacks that are still set.
			OnConfirmed = acceptCallback;
			OnDenied = cancelCallback;
			
			header.text = title;
			bodyLabel.text = body;
			Open();
		}

		public void Show(ContextInfo context, Action acceptCallback, Action cancelCallback = null)
		{
			if(context is LinkContext confirmContext)
				Show(confirmContext.Title, confirmContext.Body, acceptCallback, cancelCallback);
			else
			{
				Debug.LogError("Invalid context");
				// Other context types still open the popup, with its previous texts.
				Open();
			}
		}
	}
}
