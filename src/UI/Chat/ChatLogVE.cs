/*
 * Fills one chat log entry. It shows the sender name only for global and party messages and puts
 * the censored message in the label. It then removes every emote tag found in the message and
 * queues a tween sequence. For each matched emote, the sequence shows its image with a sound,
 * holds it for 1.5 seconds, then fades it over 0.2 seconds.
 */
using System.Collections.Generic;
using DG.Tweening;
using Code.Utilities;
using FMODUnity;
using Gameplay.Chat;
using ResourceAssets;
using UnityEngine.UIElements;

namespace UI.Chat
{
	using Log = Gameplay.Chat.Log;

	public class ChatLogVE : VisualElement
	{
		public void Init(Log log)
		{
			ChatContext chatReference = log.chatReference;
			// Any other context, such as TEAM, hides the sender label.
			DisplayStyle display = (chatReference == ChatContext.GLOBAL || chatReference == ChatContext.PARTY) ? DisplayStyle.Flex : DisplayStyle.None;
			this.Q<Label>("playername").style.display = display;
			this.Q<Label>("playername").text = log.Sender;
			this.Q<Label>("label").text = WordFiltering.Censor(log.Message);
			// With no emote presets the method returns before any sequence is created.
			if (LiveResources.GetDefaultValue<List<EmotePreset>>(default(int)).Count == 0)
			{
				return;
			}
			Sequence sequence = DOTween.Sequence();
			foreach (EmotePreset item in LiveResources.GetDefaultValue<List<EmotePreset>>(default(int)))
			{
				// A tag is the lowercased description in brackets, e.g. "Wave" gives "[wave]".
				// Both the tag and the message are lowercased, so matching ignores case.
				string emoteTag = "[" + item.description.ToLower() + "]";
				if (log.Message.ToLower().Contains(emoteTag))
				{
					// The replace runs on a lowercased copy, so a message holding any emote is
					// shown entirely in lowercase.
					this.Q<Label>("label").text = this.Q<Label>("label").text.ToLower().Replace(emoteTag, "");
					this.Q<Label>("label").text = this.Q<Label>("label").text.Trim();
					VisualElement emoteElement = this.Q("right");
					// Every matched emote uses the same "right" element. They play one after
					// another in the sequence, and each callback overwrites the previous emote's
					// style.
					sequence.AppendCallback(delegate
					{
						emoteElement.style.height = item.tags.height;
						emoteElement.style.width = item.tags.width;
						emoteElement.style.backgroundImage = item.emote;
						emoteElement.style.backgroundRepeat = item.tags.repeat.value;
						emoteElement.style.backgroundSize = item.tags.bgSize;
						emoteElement.style.flexBasis = item.tags.size + 5;
						emoteElement.style.opacity = 1f;
						RuntimeManager.PlayOneShot(item.sound);
					});
					sequence.AppendInterval(1.5f);
					sequence.Append(DOTween.To(delegate(float x)
					{
						emoteElement.style.opacity = x;
					}, emoteElement.style.opacity.value, 0f, 0.2f));
				}
			}
		}
	}
}
