/// <summary>
/// An on/off setting.
/// </summary>
public class BooleanSetting : Setting<bool>
{
    public override bool IsEqualTo(ISetting otherSetting)
    {
        return otherSetting is BooleanSetting other && currentValue == other.currentValue;
    }

    /// <summary>
    /// Copies the current value, and the default too unless onlyValues.
    /// </summary>
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true)
    {
        if (!(otherSetting is BooleanSetting other))
        {
            return;
        }

        currentValue = other.currentValue;

        if (onlyValues)
        {
            return;
        }

        defaultValue = other.defaultValue;
    }
}
