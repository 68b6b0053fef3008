/*
 * Holds a key binding as a string setting. Comparison and copy cast the other setting to
 * KeyBindSetting, and SetValue simply forwards to the base, which stores the value and broadcasts
 * it.
 */
using SYSALIN.Input;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class KeyBindSetting : Setting<string>
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void SetValue(string value, bool skipBroadcast = false)
    {
        base.SetValue(value, skipBroadcast);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override bool IsEqualTo(ISetting otherSetting)
    {
        // The cast throws InvalidCastException for any other setting type; string == compares text
        // by value.
        return currentValue == ((KeyBindSetting)otherSetting).currentValue;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true)
    {
        currentValue = ((KeyBindSetting)otherSetting).currentValue;

        if (onlyValues)
            return;

        // With onlyValues false, the default is copied as well, but mementoValue is left as it
        // was.
        defaultValue = ((KeyBindSetting)otherSetting).defaultValue;
    }
}
