/*
 * String list setting that can put a "None" entry at index 0. MakeWithNone builds such a setting,
 * shifting the default index by one to make room. hasNone makes IsNone true while "None" is
 * selected, and addNone makes SetChoices insert "None" again whenever the choices are replaced.
 */
using System;
using System.Collections.Generic;

[Serializable]
public partial class StringListSetting : ListSetting<string>
{
    public bool addNone;
    public bool hasNone;

    /// <summary>
    /// True only when the None option is enabled and index 0, where "None" sits, is selected.
    /// </summary>
    public bool IsNone { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return hasNone && SelectedIndex == 0; } }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static StringListSetting MakeWithNone(List<string> choices, int defaultIndex)
    {
        // Works on a copy, so the caller's list does not gain "None".
        List<string> newChoices = new List<string>(choices);
        newChoices.Insert(0, "None");

        StringListSetting stringListSetting = new StringListSetting();

        stringListSetting.choices = newChoices.AsReadOnly();
        // With choices ["Low","High"] and defaultIndex 1, the list becomes ["None","Low","High"]
        // and the default is index 2, "High"; a defaultIndex of -1 selects "None".
        stringListSetting.DefaultIndex = defaultIndex + 1;
        stringListSetting.defaultValue = newChoices[defaultIndex + 1];
        stringListSetting.mementoValue = stringListSetting.defaultValue;
        stringListSetting.currentValue = stringListSetting.defaultValue;
        stringListSetting._useDefaultValue = true;

        stringListSetting.addNone = true;
        stringListSetting.hasNone = true;

        return stringListSetting;
    }

    /// <summary>
    /// Sets choices for Setting.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void SetChoices(List<string> choices)
    {
        if (addNone)
        {
            // The copy keeps "None" out of the caller's list.
            List<string> newChoices = new List<string>(choices);
            newChoices.Insert(0, "None");
            base.SetChoices(newChoices);
        }
        else
            base.SetChoices(choices);
    }
}
