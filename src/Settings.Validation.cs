using System.Collections.Generic;

public abstract partial class Setting<T>
{
    public string cachedTooltipKey { get; set; }

    /// <summary>
    /// A plain setting accepts any value.
    /// </summary>
    public virtual (bool valid, string message) Validate()
    {
        return (true, null);
    }
}

public abstract partial class ClampedSetting<T>
{
    /// <summary>
    /// The value is valid inside min and max (both included); min and max are not enforced on
    /// set, so this is where an out-of-range value shows.
    /// </summary>
    public override (bool valid, string message) Validate()
    {
        var comparer = Comparer<T>.Default;
        if (comparer.Compare(currentValue, min) < 0 || comparer.Compare(currentValue, max) > 0)
        {
            return (false, $"{currentValue} is outside {min} - {max}");
        }

        return (true, null);
    }
}
