using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Class offer a straightforward way to handle title and its asset.
/// It is possible to use that into a MonoBehaviour and make it easy to call Bind in a Start and call SetSource and then Rebuild.
/// </summary>
/// <typeparam name="T">Data, where one element is title</typeparam>
public partial class ScrollList<T>
{
    /// <summary>
    /// Selection reuses Unity's collection view selected-item class, so the built-in selected
    /// styling applies.
    /// </summary>
    public const string SELECT_STYLE = "unity-collection-view__item--selected";

    public ScrollView ve;
    public VisualTreeAsset entryPrefab;

    /// <summary>
    /// Data maps to its element, so T must hash uniquely, and null cannot be a key. Duplicate items
    /// in the source throw when added.
    /// </summary>
    public Dictionary<T, VisualElement> items = new();
    public List<T> source = new();

    public System.Action<VisualElement, T> BindItem;

    public IReadOnlyList<T> Source => this.source;

    /// <summary>
    /// Changed callback, if the clicked element has changed this event will be fired.
    /// </summary>
    public event System.Action<T> OnEntryClicked = delegate { };

    public T selectedItem;
    public T SelectedItem => this.selectedItem;

    /// <summary>
    /// Change content elements.
    /// All references to VisualElements will be lost.
    /// </summary>
    /// <param name="itemSource">Now source</param>
    [Button]
    public void SetSource(List<T> itemSource)
    {
        // The list passed in is stored, not copied, so later Add, Remove and Clear calls change
        // the caller's list.
        this.source = itemSource;
        this.Rebuild();
    }

    #region Source utils

    /// <summary>
    /// Default method of Item creation, this can be overwritten to change things.
    /// This makes the entry unfocusable and disabled until it is bound, you will need to overwrite this method to change it.
    /// </summary>
    public VisualElement MakeItem()
    {
        TemplateContainer templateContainer = this.entryPrefab.Instantiate();
        templateContainer.pickingMode       = PickingMode.Position;

        templateContainer.focusable = false;
        templateContainer.SetEnabled(false);

        return templateContainer;
    }

    /// <summary>
    /// Default method of Item binding, this simply put stuff into a VE, this can be overwritten to change things.
    /// </summary>
    /// <param name="item">Item where data will be written</param>
    /// <param name="data">Informations to put into item</param>
    public void Bind(VisualElement item, T data)
    {
        // Uses the BindItem extension on VisualElement, not the BindItem field of this class.
        item.BindItem(data);
        item.SetEnabled(true);
    }

    /// <summary>
    /// A VE was selected using PointerDown, unselect the last one and select this.
    /// </summary>
    /// <param name="e"></param>
    public void OnClicked(EventBase e)
    {
        var lastSelectedItem = this.selectedItem;
        // The cast assumes the callback only ever receives PointerDownEvent, which matches how it
        // is registered in Rebuild.
        var pos              = ((PointerDownEvent)e).originalMousePosition;

        // Pick new data
        this.selectedItem = this.GetItemsUnderPosition(pos, this.source)
            .FirstOrDefault();

        this.GetItem(lastSelectedItem)?.RemoveFromClassList(SELECT_STYLE);
        this.GetItem(this.selectedItem)?.AddToClassList(SELECT_STYLE);

        // The field callback receives a null element when the selection is empty or has no
        // matching element.
        this.BindItem?.Invoke(this.GetItem(this.selectedItem), this.selectedItem);

        this.OnEntryClicked(this.selectedItem);
    }

    /// <summary>
    /// Select an item but do not call this.OnEntryClicked
    /// </summary>
    /// <param name="data"></param>
    public void SelectWithoutNotify(T data)
    {
        var lastSelectedItem = this.selectedItem;

        // Select direct T item
        this.selectedItem = data;

        // Remove class on last item
        this.GetItem(lastSelectedItem)?.RemoveFromClassList(SELECT_STYLE);

        // Add class on the new item if one item exist and bind it
        VisualElement currentItem = this.GetItem(data);
        // Data that has no element stays selected without any style being applied.
        if (currentItem is not null)
        {
            currentItem.AddToClassList(SELECT_STYLE);
            this.Bind(currentItem, this.selectedItem);
        }
    }

    /// <summary>
    /// Returns the VE associated to the Item instance
    /// </summary>
    /// <param name="data">Item instance</param>
    /// <returns>The Stored VE</returns>
    public VisualElement GetItem(T data) => data is not null && this.items.TryGetValue(data, out VisualElement item) ? item : null;

    /// <summary>
    /// Select a specific item by using its instance
    /// This will also remove the focus from the previous items
    /// </summary>
    /// <param name="data">Item wanted to be selected</param>
    public void Select(T data)
    {
        // Do an item selection only if really necessary
        if (Equals(this.selectedItem, data))
            return;

        var lastSelectedItem = this.selectedItem;

        // Select direct T item
        this.selectedItem = data;

        // Remove class on last item
        this.GetItem(lastSelectedItem)?.RemoveFromClassList(SELECT_STYLE);

        VisualElement currentItem = this.GetItem(data);

        // Add class on the new item if one item exist and bind it
        currentItem?.AddToClassList(SELECT_STYLE);

        // Notifies clicked !
        this.OnEntryClicked(this.selectedItem);
    }

    /// <summary>
    /// Select a specific item by using its index in the source
    /// This will also unselect the previous items
    /// </summary>
    /// <param name="index">Item wanted to be selected <see cref="Source"/></param>
    public void Select(int index)
    {
        // Do nothing if index is outsides bounds
        if (index < 0 || index >= this.Source.Count)
            return;

        // Do an item selection only if really necessary
        if (Equals(this.selectedItem, this.Source[index]))
            return;

        var lastSelectedItem = this.selectedItem;

        // Select direct T item
        this.selectedItem = this.Source[index];

        // Remove class on last item
        this.GetItem(lastSelectedItem)?.RemoveFromClassList(SELECT_STYLE);

        // Add class on the new item if one item exist and bind it
        VisualElement currentItem = this.GetItem(this.selectedItem);
        currentItem?.AddToClassList(SELECT_STYLE);

        // Notifies clicked !
        this.OnEntryClicked(this.selectedItem);
    }

    #endregion

    /// <summary>
    /// Clean and generate a new collection of VE based on the source <see cref="SetSource" />
    /// </summary>
    [Button]
    public void Rebuild()
    {
        // Clear persistent items, to not advertise selection on another item
        this.items.Clear();
        this.ve.Clear();

        // We don't want multi-selection
        this.ve.RegisterCallback<PointerDownEvent>(this.OnClicked);

        void OnMouseWheel(WheelEvent evt)
        {
            // Each wheel step scrolls by delta.y × 55 pixels, and the default scroll is prevented.
            // OnMouseWheel is a new local delegate on each rebuild, so repeated rebuilds can stack
            // this handler.
            this.ve.verticalScroller.value += evt.delta.y * 55; // basically handles mouse scrolling at a speed suitable for our needs
            evt.PreventDefault();
        }

        this.ve.RegisterCallback<WheelEvent>(OnMouseWheel);

        // For each source, make and bind a VisualElement
        foreach (T src in this.source)
        {
            // Call on generation method
            VisualElement entry = this.MakeItem();

            // Call on bind method
            this.Bind(entry, src);

            // Keep a reference
            this.items.Add(src, entry);

            // Add to the scrollview
            this.ve.Add(entry);
        }

        // Reapply the selection, because all items was lost
        if (this.selectedItem != null)
        {
            // Get the old selected item if one, and apply the selected style
            VisualElement selectedEntry = this.GetItem(this.selectedItem);
            selectedEntry?.AddToClassList(SELECT_STYLE);
        }

        // Because we removed the VE and added new ones
        this.ve.MarkDirtyRepaint();
    }

    /// <summary>
    /// Clear Data
    /// </summary>
    [Button]
    public void Clear()
    {
        this.source.Clear();
        this.Rebuild();
    }

    /// <summary>
    /// Bind each elements again, maybe the internal data have changed but not source elements instance
    /// </summary>
    [Button]
    public void Rebind()
    {
        foreach (T src in this.source)
            this.Bind(this.items[src], src);
    }

    /// <summary>
    /// A simple Linq sort link to the source and the current collection of VE used.
    /// </summary>
    [Button]
    public void Sort(System.Comparison<T> sortFunc)
    {
        // Sort inside source
        this.source.Sort(sortFunc);

        // No need to disactivate the scrollbar, the panel grow and a new Scrollbar will appear

        // Clear old one
        this.ve.Clear();

        // And fill again in the sorted order
        foreach (T src in this.source)
            this.ve.Add(this.items[src]);
    }

    /// <summary>
    /// Remove the Item instance into the source
    /// </summary>
    /// <param name="element">Element to remove</param>
    public void Remove(T element)
    {
        // Delete into Source
        _ = this.source.Remove(element);

        // Delete Item
        VisualElement item = this.GetItem(element);

        // Remove VE
        this.ve.Remove(item);
        _ = this.items.Remove(element);
    }

    /// <summary>
    /// Add an Item instance into the source
    /// </summary>
    /// <param name="element"></param>
    public void Add(T element)
    {
        // Just add new things
        this.source.Add(element);

        // No need to redo others
        VisualElement aNewItem = this.MakeItem();

        this.Bind(aNewItem, element);

        // Keep a reference
        this.items.Add(element, aNewItem);

        // Add to the scrollview
        this.ve.Add(aNewItem);
    }

    /// <summary>
    /// Returns the count of the entries
    /// </summary>
    public int Count() => this.items.Count;
}
