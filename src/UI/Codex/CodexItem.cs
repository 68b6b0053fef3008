/*
 * Fills the codex detail pane from a ContextInfo. It expands tag placeholders in the body text,
 * sets the image, header and body, and scrolls back to the top.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Client.Player.Interactions;
using Gameplay.Tags;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Codex
{
	public class CodexItem
	{
		public ContextInfo CurrentView;

		public VisualElement img;

		public Label header;

		public Label body;

		public ScrollView scrollView;

		public void Show(ContextInfo info)
		{
			string bodyText = info.BodyText;
			List<TagModifier> tagModifiers = info.TagModifiers;
			if (tagModifiers != null && tagModifiers.Count > 0)
			{
				foreach (TagModifier tagModifier in info.TagModifiers)
				{
					// Each modifier replaces "<name/>" in the body, ignoring case, with "[name]".
					// When it modifies a value, the label gains the perk description and a sprite
					// picked by the sign of the default value. The value itself is cut to a whole
					// number in green bold, e.g. 5.7 with unit "%" gives "+ 5%".
					string placeholder = "<" + tagModifier.tag.name + "/>";
					string tagLabel = "[" + tagModifier.tag.name + "]";
					if (tagModifier.isModifying != null)
					{
						tagLabel = tagLabel + "\n" + tagModifier.GetPerkDescription() + ((tagModifier.isModifying.DefaultValue >= 0f) ? " <sprite name=\"green-plus-sm\" tint=1>" : " <sprite name=\"flat-up\" tint=1>");
						tagLabel = tagLabel + "<color=green><b>+ " + (int)tagModifier.isModifying.DefaultValue + tagModifier.isModifying.unit + "</b></color>";
					}
					bodyText = Regex.Replace(bodyText, placeholder, tagLabel, RegexOptions.IgnoreCase);
				}
			}
			img.style.backgroundImage = info.icon;
			header.text = info.HeaderText;
			body.text = bodyText;
			CodexTextFormatting.FormatText(body.text);
			// The scroll offset is reset to zero so each entry opens at its top.
			scrollView.scrollOffset = default(Vector2);
		}
	}
}
