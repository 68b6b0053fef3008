/*
 * Lets the player report another player by choosing a reason and writing a comment. Show rebuilds
 * the reason table and the dropdown from localized reason names, minus the indices listed as
 * disabled. Confirmed looks the chosen text up in that table again. It then sends the ID,
 * nickname, reason codes and message through the report call, clears the comment and closes.
 */
using System.Collections.Generic;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using ContextInfo = Client.Player.Interactions.ContextInfo;

namespace UI.Popup
{
	public class ReportPopup : ConfirmPopup
	{
		public SimpleDropdown _reasonDropdown;
		public TextField _commentField;

		public string _playerPlayfabID;
		public string _playerNickName;
		
		public Dictionary<string, List<int>> _cachedReportReasons;
		public Dictionary<int, int> _reasonMapping;
		public Dictionary<int, string> _additionalInfo;

		#region Options
		/// <summary>
		/// These reason names also serve as localization keys; LocalizedReasons translates them for
		/// display.
		/// </summary>
		public const string HARASSMENT 		= "Harassment";
		public const string OFFENSIVE_LANGUAGE = "Offensive Language";
		public const string ROOM_NAME 		= "Inappropriate Room Name";
		public const string SPAM 			= "Spam";
		public const string GRIEFING 		= "Griefing";
		public const string HACKING 		= "Hacking";
		public List<string> LocalizedReasons => new List<string>(_cachedReportReasons.Keys).ConvertAll(x => x.Localize());
		public static List<string> ReportReasons = new List<string>
		{
			HARASSMENT,
			OFFENSIVE_LANGUAGE,
			ROOM_NAME,
			SPAM,
			GRIEFING,
			HACKING,
		};
		#endregion
		
		public override void OnInitialize()
		{
			base.OnInitialize();
			_commentField = doc.rootVisualElement.Q<TextField>("TextField");
			_commentField.RegisterCallback<FocusInEvent>(TextFieldFocus);
			_reasonDropdown = doc.rootVisualElement.Q<SimpleDropdown>("ReasonDropdown");
		}

		/// <summary>
		/// The selected dropdown text is matched against the localized keys of _cachedReportReasons,
		/// so the dropdown labels and the localized dictionary keys have to stay matched.
		/// </summary>
		public override void Confirmed()
		{
			// create valid dict

			int index = _reasonDropdown.index;

			// Example: choosing the localized text of "Spam" finds that key and sends the code
			// list [3].
			Dictionary<string, object> data = new Dictionary<string, object>
			{
				{"ReportedPlayerID", _playerPlayfabID},
				{"ReportedPlayerAuthID", _playerNickName},
				{"ReportReasons", _cachedReportReasons[new List<string>(_cachedReportReasons.Keys).Find(x => x.Localize() == _reasonDropdown.choices[index])]},
				{"ReportMessage", $"{_commentField.text} reported with options {_reasonDropdown.choices[index]} for {_playerPlayfabID} {_playerNickName}."},
			};

			// Cleared only after the message above has been built from it.
			_commentField.value = string.Empty;
			
			HSStatics.ReportPlayer(data);

			base.Confirmed();
		}

		public void Show(string playerID, string playerNickname, List<int> disabledReasons, Dictionary<int, string> additionalInfo)
		{
			_playerPlayfabID = playerID;
			_playerNickName = playerNickname;
			
			// Rebuilt on every Show, so reasons disabled for one player come back for the next.
			// Each reason maps to a one-item list holding its position in ReportReasons.
			_cachedReportReasons = new Dictionary<string, List<int>>
			{
				{HARASSMENT, new List<int> {0}},
				{OFFENSIVE_LANGUAGE, new List<int> {1}},
				{ROOM_NAME, new List<int> {2}},
				{SPAM, new List<int> {3}},
				{GRIEFING, new List<int> {4}},
				{HACKING, new List<int> {5}},
			};

			var _validOptions = LocalizedReasons;
			_reasonDropdown.choices.Clear();
			_reasonDropdown.choices.AddRange(_validOptions);
			
			if (disabledReasons != null)
			{
				// remove the stuff that we shouldnt show
				var allOptions = new List<string>(_validOptions);
				foreach (var VARIABLE in disabledReasons)
				{
					// disabledReasons holds indices into the full localized list; for example, 3
					// removes the localized Spam entry, and an index outside 0 to 5 throws.
					var key = allOptions[VARIABLE];
					_validOptions.Remove(key);
					_cachedReportReasons.Remove(key);
				}

				_additionalInfo = additionalInfo;
				_reasonDropdown.choices.Clear();
				_reasonDropdown.choices.AddRange(_validOptions);
			}

			// The body is empty and there is no accept callback, because the report itself is sent
			// by Confirmed.
			base.Show($"Report {_playerNickName}", "", null);
		}
		
		public void TextFieldFocus(FocusInEvent evt)
		{
			var field = (evt.target as TextField);
			field?.SelectAll();
		}

		public void SetText(string text)
		{
			_commentField.value = text;
		}
		
		public void OnChoiceChanged(string newValue)
		{
		}
	}
}
