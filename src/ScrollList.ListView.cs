using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// ScrollList used the way a list view is: the caller gives how rows are made and bound, hands
/// the items over and asks for the rows to be redrawn.
/// </summary>
public partial class ScrollList<T>
{
    /// <summary>
    /// Makes one row; when unset, rows come from the entry template.
    /// </summary>
    public Func<VisualElement> makeItem;

    /// <summary>
    /// Fills a row with its item; when unset, the row is bound the default way.
    /// </summary>
    public Action<VisualElement, T> bindItem;

    private Action<IEnumerable<object>> _itemsChosen;

    /// <summary>
    /// The items shown; the rows follow on the next RefreshItems.
    /// </summary>
    public List<T> itemsSource
    {
        get => source;
        set => source = value ?? new List<T>();
    }

    /// <summary>
    /// Told the chosen items each time an entry is clicked.
    /// </summary>
    public event Action<IEnumerable<object>> onItemsChosen
    {
        add
        {
            if (_itemsChosen == null)
            {
                OnEntryClicked += NotifyItemsChosen;
            }
            _itemsChosen += value;
        }
        remove
        {
            _itemsChosen -= value;
            if (_itemsChosen == null)
            {
                OnEntryClicked -= NotifyItemsChosen;
            }
        }
    }

    private void NotifyItemsChosen(T item)
    {
        _itemsChosen?.Invoke(new object[] { item });
    }

    /// <summary>
    /// Drops the selection without telling anyone.
    /// </summary>
    public void ClearSelection()
    {
        GetItem(selectedItem)?.RemoveFromClassList(SELECT_STYLE);
        selectedItem = default;
    }

    /// <summary>
    /// Makes and binds a row for every item again, keeping the selection.
    /// </summary>
    public void RefreshItems()
    {
        items.Clear();
        ve?.Clear();
        foreach (T src in source)
        {
            VisualElement entry = makeItem != null ? makeItem() : MakeItem();
            if (bindItem != null)
            {
                bindItem(entry, src);
            }
            else
            {
                Bind(entry, src);
            }
            items[src] = entry;
            ve?.Add(entry);
        }
        GetItem(selectedItem)?.AddToClassList(SELECT_STYLE);
    }
}
