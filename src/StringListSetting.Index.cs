using System;
using System.Collections.Generic;

public partial class StringListSetting
{
    /// <summary>
    /// The selected entry by position; setting it selects that entry and tells the listeners.
    /// </summary>
    public int Index
    {
        get => choices == null ? -1 : SelectedIndex;
        set => SetValue(value, !DoesBroadcast);
    }

    /// <summary>
    /// While false, choosing an entry does not tell the listeners (the lists are being rebuilt).
    /// </summary>
    [NonSerialized] public bool DoesBroadcast = true;

    public IReadOnlyList<string> ListValues => choices;

    /// <summary>
    /// Replaces the choices; false when the new list is empty, which leaves nothing to pick.
    /// </summary>
    public bool Set(List<string> values)
    {
        if (values == null || values.Count == 0)
        {
            return false;
        }
        SetChoices(values);
        return true;
    }

    /// <summary>
    /// Selects the entry at index without telling the listeners; true when the selection changed.
    /// An index outside the choices is ignored, so the selection stays as it was.
    /// </summary>
    public bool SetWithoutBroadcast(int index)
    {
        if (choices == null || index < 0 || index >= choices.Count)
            return false;

        int before = Index;
        SetValue(index, true);
        return before != index;
    }

    /// <summary>
    /// Replaces the choices and selects the given one (the first when it is not among them); a
    /// default no longer among them becomes the first choice.
    /// </summary>
    public void SetList(List<string> values, string selected)
    {
        SetChoices(values);
        if (!choices.Contains(defaultValue))
            SetDefault(0);
        int index = choices.IndexOf(selected);
        SetValue(index < 0 ? 0 : index, !DoesBroadcast);
    }

    public void SubscribeToChange(Action<string> onChange) => OnValueChanged += onChange;
}
