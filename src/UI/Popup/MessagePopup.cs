/*
 * A one-button popup that shows a title and body. Confirmed runs the optional close callback and
 * exits. Hiding the popup drops that callback so it does not carry over to a later Show.
 */
using System;
using UI.Core;
using UnityEngine.UIElements;

namespace UI.Popup
{
	public class MessagePopup : Popup
	{
		public Button confirm;
		public Label header;
		public Label bodyLabel;
		
		public Action OnClosed;
		
		/// <summary>
		/// The popup's layout holds its navigator, the header and body labels and the confirm button.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			var root = doc.rootVisualElement;
			popupNav = root.Q<NavigatorVE>();
			header = root.Q<Label>("header");
			bodyLabel = root.Q<Label>("body");
			confirm = root.Q<Button>("confirm");
			
			confirm.AddManipulator(new Clickable(Confirmed));
		}

		public override void SetVisibility(bool visible)
		{
			base.SetVisibility(visible);
			if (!visible)
				OnClosed = null;
		}

		public virtual void Confirmed()
		{
			OnClosed?.Invoke();
			OnExit();
		}

		public void Show(string title, string body, Action closeCallback = null)
		{
			// Initialize comes first because the labels are looked up in OnInitialize.
			Initialize();
			header.text = title;
			bodyLabel.text = body;
			OnClosed = closeCallback;
			Open();
		}
	}
}
