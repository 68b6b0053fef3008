using System;

/// <summary>
/// An on/off setting: current value, memento and default, as the other settings keep them.
/// </summary>
[Serializable]
public class BoolSetting : BooleanSetting
{
    public BoolSetting(bool defaultValue = default)
    {
        this.defaultValue = defaultValue;
        mementoValue = defaultValue;
        currentValue = defaultValue;
    }

    public new bool Value
    {
        get => currentValue;
        set => SetValue(value);
    }

    public void Set(bool value) => SetValue(value);

    /// <summary>
    /// Sets the value without telling the listeners; true when the value changed.
    /// </summary>
    public bool SetWithoutBroadcast(bool value)
    {
        bool changed = currentValue != value;
        SetValue(value, true);
        return changed;
    }

    public override bool IsEqualTo(ISetting otherSetting)
    {
        return otherSetting is BoolSetting other && currentValue == other.currentValue;
    }

    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true)
    {
        var other = (BoolSetting)otherSetting;
        currentValue = other.currentValue;

        if (onlyValues)
        {
            return;
        }

        defaultValue = other.defaultValue;
    }
}
