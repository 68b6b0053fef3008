using UnityEngine.UIElements;

/// <summary>
/// LabelSizer made for an element or a single label, and the text size setting read as a plain
/// number.
/// </summary>
public partial class LabelSizer
{
    public LabelSizer()
    {
        instance = this;
    }

    /// <summary>
    /// A sizer for the labels of the target, up to maxSize.
    /// </summary>
    public LabelSizer(VisualElement target, int maxSize = 21)
    {
        instance = this;
        MaxSize = maxSize;
        _modifierScale = 1f;
        if (target != null)
        {
            AddLabels(target, true);
        }
    }

    /// <summary>
    /// Sizes this label with the sizer's others.
    /// </summary>
    public void SetLabel(Label label)
    {
        AddLabels(label, true);
    }

    /// <summary>
    /// The text size setting changed to this value.
    /// </summary>
    public void SettingUpdated(float value)
    {
        UpdateLabelSizes(value);
    }

    public partial class DynamicLabel
    {
        public DynamicLabel(Label label, LabelSizer sizer)
        {
            Label = label;
            _sizer = sizer;
        }
    }
}
