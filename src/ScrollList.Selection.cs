using UnityEngine.UIElements;

public partial class ScrollList<T>
{
    /// <summary>
    /// Selects the item without telling the listeners; an item the list does not hold is still
    /// kept as the selection.
    /// </summary>
    public void AddToSelection(T data)
    {
        SelectWithoutNotify(data);
    }

    /// <summary>
    /// Selects the item at index without telling the listeners; an index out of range changes
    /// nothing.
    /// </summary>
    public void AddToSelection(int index)
    {
        if (index < 0 || index >= source.Count)
            return;

        SelectWithoutNotify(source[index]);
    }

    /// <summary>
    /// Adds one item at the end of the list with its row.
    /// </summary>
    public void AddSingleItem(T data)
    {
        source.Add(data);

        VisualElement entry = makeItem != null ? makeItem() : MakeItem();
        if (bindItem != null)
        {
            bindItem(entry, data);
        }
        else
        {
            Bind(entry, data);
        }
        items[data] = entry;
        ve?.Add(entry);
    }
}
