/*
 * Builds a string list setting for enum T and turns the stored string back into a T. Choices come
 * either from T's members, each with a prefix added, or from an explicit list. Both constructors
 * set the no-reset flag, so ResetToDefault, CreateMemento and RevertValue all return early for
 * this setting. EnumValue tries three matches in turn: an exact member name, then Enum.TryParse,
 * then the value's position in choices.
 */
using System;

[Serializable]
public partial class EnumListSetting<T> : StringListSetting where T : Enum
{
    /// <summary>
    /// Constructor for EnumListSetting.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public EnumListSetting(int defaultIndex, bool useDefaultValue, string prefix)
    {
        // Sets the flag before the values are filled in; mementoValue is still set below, so
        // HasChanges compares against the default.
        NoResetToValueOperation();
        Array enums = Enum.GetValues(typeof(T));

        string[] values = new string[enums.Length];

        for (int i = 0; i < enums.Length; i++)
        {
            // Each choice is the prefix plus the member's ToString, so prefix "Q" with members A
            // and B gives "QA" and "QB"; a null prefix concatenates as an empty string.
            values[i] = prefix + enums.GetValue(i);
        }

        // The choices follow the order in which Enum.GetValues returns the members, which is by
        // underlying value, so a position in choices lines up with the same position in GetValues.
        choices = new System.Collections.ObjectModel.ReadOnlyCollection<string>(values);

        DefaultIndex = defaultIndex;
        // defaultIndex must lie in 0 to Length-1, or the ReadOnlyCollection indexer throws
        // ArgumentOutOfRangeException.
        defaultValue = choices[defaultIndex];
        mementoValue = defaultValue;
        currentValue = defaultValue;
        _useDefaultValue = useDefaultValue;
    }

    /// <summary>
    /// Constructor for EnumListSetting.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public EnumListSetting(int defaultIndex, bool useDefaultValue, params string[] choices)
    {
        NoResetToValueOperation();
        int length = choices.Length;

        string[] values = new string[length];

        // Copies into a new array, so later changes to the caller's array do not reach the
        // setting; the parameter hides the field, hence this.choices below.
        for (int i = 0; i < choices.Length; i++)
        {
            values[i] = choices[i];
        }

        this.choices = new System.Collections.ObjectModel.ReadOnlyCollection<string>(values);

        DefaultIndex = defaultIndex;
        defaultValue = this.choices[defaultIndex];
        mementoValue = defaultValue;
        currentValue = defaultValue;
        _useDefaultValue = useDefaultValue;
    }

    /// <summary>
    /// Parses value saved in Setting.
    /// </summary>
    public T EnumValue
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get
        {
            Array enums = Enum.GetValues(typeof(T));

            for (int i = 0; i < enums.Length; i++)
            {
                // Matches currentValue against plain member names. A prefixed value matches no
                // name and also fails TryParse, so it is matched by its position in choices below.
                if (enums.GetValue(i).ToString() == currentValue)
                    return (T)enums.GetValue(i);
            }

            // TryParse also accepts numeric text and comma-separated names, so "1" yields the
            // member with value 1.
            if (Enum.TryParse(typeof(T), currentValue, out object result))
            {
                return (T)result;
            }

            // With prefix "Q" and members A and B, currentValue "QB" is found at index 1 and maps
            // to B; explicit choices lists of a different length skip this step.
            int index = choices.IndexOf(currentValue);
            if (index >= 0 && choices.Count == enums.Length)
            {
                return (T)enums.GetValue(index);
            }

            // Reached when the value is no member name, does not parse, and either is not in
            // choices or the choice count differs from the member count.
            throw new InvalidOperationException("Unable to parse this enum.");
        }
    }
}
