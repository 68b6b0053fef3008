/*
 * Simpler hint panel. Show copies header, body and icon from a ContextInfo and shows the subtitle
 * only when the sub-header is non-empty. Hide sets display to None and drops the current info, and
 * Setup only clears it.
 */
using Client;
using Client.Player.Interactions;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.HUD
{
	public class HintDisplayVE : StateVE
	{
		public Label header;

		public Label body;

		public Label subTitle;

		public VisualElement icon;

		public ContextInfo Current;

		public void Setup(AttachToPanelEvent evt)
		{
			Current = null;
		}

		public void Show(ContextInfo info)
		{
			if (info == null)
			{
				// A null info is logged and the previous content stays.
				Debug.LogError("Context info is null!");
				return;
			}
			Current = info;
			header.text = info.HeaderText;
			body.text = info.BodyText;
			icon.style.backgroundImage = info.icon;
			if (!string.IsNullOrEmpty(info.SubHeader))
			{
				subTitle.style.display = DisplayStyle.Flex;
				subTitle.text = info.SubHeader;
			}
			else
			{
				subTitle.style.display = DisplayStyle.None;
			}
		}

		public void Hide()
		{
			// Show never sets display back to Flex, so a hidden panel stays hidden after Show.
			base.style.display = DisplayStyle.None;
			Current = null;
		}
	}
}
