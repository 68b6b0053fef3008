/*
 * A setting whose value must be one of a list of choices. currentValue stores the chosen element
 * itself, not its index. SelectedIndex recovers the index by searching choices, and SetValue(int)
 * and ResetToDefault turn an index back into an element. Replacing choices does not change the
 * current or default value, so both can end up outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ListSetting<T> : Setting<T>
{
    /// <summary>
    /// Public field behind Choices; setting either one replaces the whole collection.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<T> choices;
    public int DefaultIndex; 

    public System.Collections.ObjectModel.ReadOnlyCollection<T> Choices
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return choices; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] set { choices = value; }
    }

    /// <summary>
    /// IndexOf returns the first equal element's position, so with duplicates the earlier one wins;
    /// the result is -1 when currentValue is not among the choices.
    /// </summary>
    public int SelectedIndex                                                                                               { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return choices.IndexOf(currentValue); } }

    /// <summary>
    /// Leaves choices null; StringListSetting.MakeWithNone uses this and fills the fields itself.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public ListSetting() { }

    /// <summary>
    /// Constructor for ListSetting. Inits both requied parameters.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public ListSetting(List<T> choices, int defaultIndex, bool useDefaultValue)
    {
        // AsReadOnly wraps the caller's list without copying it, so later edits to that list show
        // through choices.
        this.choices = choices.AsReadOnly();
        DefaultIndex = defaultIndex;

        // An out-of-range defaultIndex throws ArgumentOutOfRangeException here.
        defaultValue = choices[defaultIndex];

        mementoValue = defaultValue;
        currentValue = defaultValue;

        _useDefaultValue = useDefaultValue;
    }

    /// <summary>
    /// Selects an indexx and stores the value.
    /// </summary>
    /// <param name="skipBroadcast">Skips broadcasting value changed event, if true.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void SetValue(int index, bool skipBroadcast = false)
    {
        // An index outside the choices throws before currentValue changes.
        currentValue = choices[index];

        if (skipBroadcast)
            return;

        OnValueChanged?.Invoke(currentValue);
    }

    /// <summary>
    /// Sets choices for Setting.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public virtual void SetChoices(List<T> choices)
    {
        // If defaultValue is no longer among the new choices, ResetToDefault gets -1 from IndexOf
        // and the indexer throws.
        this.choices = choices.AsReadOnly();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void ResetToDefault()
    {
        if (_noResetToValueOperation) return;
        
        // Goes through SetValue(int), so a reset also notifies OnValueChanged.
        SetValue(choices.IndexOf(defaultValue));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override bool IsEqualTo(ISetting otherSetting)
    {
        return currentValue.Equals(((ListSetting<T>)otherSetting).currentValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true)
    {
        currentValue = ((ListSetting<T>)otherSetting).currentValue;

        if (onlyValues)
            return;

        mementoValue = ((ListSetting<T>)otherSetting).mementoValue;
        defaultValue = ((ListSetting<T>)otherSetting).defaultValue;

        // Copies the reference, so both settings then share one choices collection.
        choices = ((ListSetting<T>)otherSetting).choices;
        DefaultIndex = ((ListSetting<T>)otherSetting).DefaultIndex;
    }
}
