/*
 * A message popup that shows the current group's join code and, when a copy button is assigned,
 * copies that code to the system clipboard.
 */
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Popup
{
	public class GetJoinCodePopup : MessagePopup
	{
		public Label _joinCodeLabel;
		public Button _copyCodeButton;

		public override void OnInitialize()
		{
			base.OnInitialize();
			
			if(_copyCodeButton != null)
				RegisterButtonNAction(_copyCodeButton, this.CopyJoinCode);
		}

		public override void Confirmed()
		{
			if(OnClosed != null)
				OnClosed?.Invoke();
			
			base.Confirmed();
		}

		public void Show()
		{
			Show("Join Code", GroupID.Group?.ID);
		}

		public void CopyJoinCode()
		{
			// Copies an empty string when there is no group.
			GUIUtility.systemCopyBuffer = GroupID.Group?.ID ?? string.Empty;
		}
	}
}
