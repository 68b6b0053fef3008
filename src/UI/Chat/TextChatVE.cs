/*
 * Chat panel element that holds a scroll view of log entries cloned from a template and a text
 * entry with emote-tag autocompletion. SetDocument has to run before Setup and AddLog, because
 * they use the log view, its content container and the input container that it looks up. AddLog
 * clones the template, tints it by chat context, initialises its ChatLogVE and trims the view to
 * LOG_LIMIT children. Sending is passed to OnMessageSend listeners, which can read the text with
 * GetMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Chat;
using ResourceAssets;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Chat
{
	using Log = Gameplay.Chat.Log;

	public class TextChatVE : VisualElement
	{
		/// <summary>
		/// Raised by SendClicked; with no listener nothing happens.
		/// </summary>
		public Action OnMessageSend;

		public ScrollView logView;

		public VisualTreeAsset logPrefab;

		public TextField inputField;

		public VisualElement textInputField;

		public VisualElement inputContainer;

		public VisualElement logViewContent;

		/// <summary>
		/// The most children TrimLogs leaves in the log view.
		/// </summary>
		public const int LOG_LIMIT = 11;

		/// <summary>
		/// A null logs list is skipped; otherwise every log goes through AddLog in order.
		/// </summary>
		public void Setup(VisualTreeAsset logPrefab, List<Log> logs)
		{
			this.logPrefab = logPrefab;
			if (logs != null)
			{
				foreach (Log log in logs)
				{
					AddLog(log);
				}
			}
			textInputField = inputContainer.Q("text-entry");
			inputField = textInputField.Q<TextField>();
			List<EmotePreset> emotePresets = LiveResources.GetDefaultValue<List<EmotePreset>>(default(int)).ToList();
			List<string> emoteTags = new List<string>();
			// Candidates use the same bracket form that ChatLogVE matches, e.g. "[wave]".
			emoteTags.AddRange(emotePresets.Select((EmotePreset e) => $"[{e.description.ToLower()}]"));
			inputField.AddRule<ChatField>(new AutocompleteRule(emoteTags, 1, 0L));
		}

		public void SendClicked()
		{
			OnMessageSend?.Invoke();
		}

		public void AddLog(Log l)
		{
			VisualElement logElement = logPrefab.CloneTree();
			// Colour depends on chat context. TEAM and every other value share one colour, and all
			// four colours have alpha 0.
			logElement.Q("logcontainer").Q(null, "message-container")
				.style.backgroundColor = l.chatReference switch
			{
				ChatContext.GLOBAL => new StyleColor(new Color32(42, 92, 222, 0)), 
				ChatContext.PARTY => new StyleColor(new Color32(92, 193, 24, 0)), 
				ChatContext.TEAM => new StyleColor(new Color32(187, 51, 182, 0)), 
				_ => new StyleColor(new Color32(187, 51, 182, 0)), 
			};
			logElement.Q("logcontainer").dataSource = l;
			// The template's "logcontainer" element must be a ChatLogVE; otherwise Q returns null
			// and the Init call throws.
			logElement.Q<ChatLogVE>("logcontainer").Init(l);
			logView.Add(logElement);
			// Each AddLog subscribes one more handler to the state-stack event. When the event
			// passes true, the handler sets the scroller to infinity, which moves it to the
			// bottom.
			StateManager.Instance.OnStateStackChange += delegate(bool x)
			{
				if (x)
				{
					logView.verticalScroller.value = Mathf.Infinity;
				}
			};
			logViewContent.style.opacity = 0.66f;
			// Both branches give the outer container a height of 175. Only the content height
			// differs: 162 for keyboard or mouse, 150 for other devices.
			if (CGInput.ActiveDevice == CGInput.InputDevice.Keyboard || CGInput.ActiveDevice == CGInput.InputDevice.Mouse)
			{
				logView.Q("unity-content-and-vertical-scroll-container").style.height = 175;
				logViewContent.style.height = 162;
			}
			else
			{
				logView.Q("unity-content-and-vertical-scroll-container").style.height = 175;
				logViewContent.style.height = 150;
			}
			TrimLogs();
		}

		public void AddLog(string sender, string message)
		{
			AddLog(new Log(sender, message));
		}

		/// <summary>
		/// Removal starts at index 1, so the first child is kept and the oldest log after it goes.
		/// For example, 13 children lose index 1 twice, leaving 11.
		/// </summary>
		public void TrimLogs()
		{
			while (logView.childCount > LOG_LIMIT)
			{
				logView.ElementAt(1).RemoveFromHierarchy();
			}
		}

		public void ShowInput()
		{
			inputContainer.style.display = DisplayStyle.Flex;
			inputField.value = "";
			// Swaps "input-unfocused" for "input-focused" on every matching element; HideInput
			// does the reverse.
			textInputField.Query(null, "input-unfocused").ForEach(delegate(VisualElement x)
			{
				x.AddToClassList("input-focused");
				x.RemoveFromClassList("input-unfocused");
			});
		}

		public void HideInput()
		{
			inputContainer.style.display = DisplayStyle.None;
			textInputField.Query(null, "input-focused").ForEach(delegate(VisualElement x)
			{
				x.AddToClassList("input-unfocused");
				x.RemoveFromClassList("input-focused");
			});
		}

		public string GetMessage()
		{
			return inputField.value;
		}

		public void SetMessage(string message)
		{
			inputField.value = message;
		}

		public const string ALTERNATIVE_BACKGROUND = "text-chat--alternative";

		/// <summary>
		/// Puts the chat under the document's root, once, and takes its log view and text entry from the document's layout.
		/// </summary>
		public void SetDocument(UIDocument document)
		{
			// Returns early for a null document or root, or when this element is already under
			// that root, so repeated calls neither add nor re-query.
			if (document == null || document.rootVisualElement == null || parent == document.rootVisualElement)
				return;

			document.rootVisualElement.Add(this);
			logView = document.rootVisualElement.Q<ScrollView>("log-view");
			// Log entries are added to logView, while opacity and height are set on this content
			// container.
			logViewContent = logView.contentContainer;
			inputContainer = document.rootVisualElement.Q("input-container");
		}

		public void SetTextingEnabled(bool enabled)
		{
			// Before SetDocument has set the container, this has no effect.
			inputContainer?.SetEnabled(enabled);
		}

		/// <summary>
		/// Opens the text entry (emptied) or closes it.
		/// </summary>
		public void SetTextInput(bool open)
		{
			if (inputContainer == null)
				return;
			if (open)
				ShowInput();
			else
				HideInput();
		}

		public void SetAlternativeBackground(bool state)
		{
			EnableInClassList(ALTERNATIVE_BACKGROUND, state);
		}

		/// <summary>
		/// True while the text field has the keyboard focus.
		/// </summary>
		public bool ChatIsFocused()
		{
			// Also false when the field or its focus controller is not yet available.
			return inputField != null && inputField.focusController != null && inputField.focusController.focusedElement == inputField;
		}

		public void TryFocus()
		{
			inputField?.Focus();
		}

		public void ClearTextInput()
		{
			if (inputField != null)
				inputField.value = string.Empty;
		}
	}
}
