using System;

public partial class LabelSizer
{
    /// <summary>
    /// The sizer made last; null before any is made.
    /// </summary>
    public static LabelSizer instance { get; private set; }

    /// <summary>
    /// The font size the text size setting gives now: its place in the setting's range laid
    /// over MinSize..MaxSize (MaxSize when the range is empty).
    /// </summary>
    public float fontSize
    {
        get
        {
            float range = _maxSettingValue - _minSettingValue;
            if (range <= 0f)
            {
                return _maxSize;
            }

            float t = Math.Max(0f, Math.Min(1f, (_settingValue.Value - _minSettingValue) / range));
            return _minSize + (_maxSize - _minSize) * t;
        }
    }
}
