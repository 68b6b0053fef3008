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
        set => SetValue(value);
    }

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
    /// Selects the entry at index without telling the listeners.
    /// </summary>
    public void SetWithoutBroadcast(int index) => SetValue(index, true);

    public void SubscribeToChange(Action<string> onChange) => OnValueChanged += onChange;
}
