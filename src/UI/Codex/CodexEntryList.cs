/*
 * Drives the codex entry list. Show fills it with every entry of a category, locked ones included
 * and in display order, and applies the requested selection on a later scheduler pass.
 * ItemsSelected is wired to the list's selection change and forwards the first selected item to
 * OnEntrySelected subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lore.Codex;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Codex
{
	public class CodexEntryList
	{
		public ListView _codexEntryList;

		private Action<CodexEntry> onEntrySelected;

		public event Action<CodexEntry> OnEntrySelected
		{
			add
			{
				onEntrySelected = (Action<CodexEntry>)Delegate.Combine(onEntrySelected, value);
			}
			remove
			{
				onEntrySelected = (Action<CodexEntry>)Delegate.Remove(onEntrySelected, value);
			}
		}

		public void ItemsSelected(IEnumerable<object> obj)
		{
			if (onEntrySelected != null)
			{
				// An empty selection, or an item that is not a CodexEntry, is passed on as null.
				onEntrySelected(obj.FirstOrDefault() as CodexEntry);
			}
		}

		public void Show(CodexCategory category, int selection = 0)
		{
			List<CodexEntry> entriesForCategory = CodexHelper.GetEntriesForCategory(category, only_unlocked: false, order_shown: true);
			_codexEntryList.itemsSource = entriesForCategory;
			_codexEntryList.RefreshItems();
			_codexEntryList.schedule.Execute(delegate()
			{
				_codexEntryList.SetSelection(selection);
			});
		}
	}
}
