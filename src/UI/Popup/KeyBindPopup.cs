/*
 * Asks the player to bind a key, filling the header and body with localized texts that take the
 * key's display name, and keeps only the cancel callback.
 */
using System;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Popup
{
	public class KeyBindPopup : Popup
	{
		public Label header;
		public Label bodyLabel;

		public override void OnInitialize()
		{
			base.OnInitialize();
		}

		public void Show(SYSALIN.Input.KeyBind key, Action completeCallback, Action cancelCallback = null)
		{
			header.text = $"BIND_HEADER".Localize(key.GetDisplayName());
			bodyLabel.text = $"BIND_BODY".Localize(key.GetDisplayName());
			OnCanceled = cancelCallback;
			Open();
		}
	}
}
