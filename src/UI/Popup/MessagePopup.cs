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
		
		public override void OnInitialize()
		{
			base.OnInitialize();
			
			confirm.AddManipulator(new Clickable(Confirmed));
		}

		/// <summary>
		/// Clearing on hide means a closed popup never keeps a stale close callback.
		/// </summary>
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
			header.text = title;
			bodyLabel.text = body;
			OnClosed = closeCallback;
			Open();
		}
	}
}
