/// <summary>
/// Sizing again when the texts change.
/// </summary>
public partial class LabelSizer
{
    /// <summary>
    /// Takes in labels added under the sizer's parent and sizes them all again.
    /// </summary>
    public void OnTextChanged()
    {
        if (parent != null)
        {
            AddLabels(parent, _forceAddDynamicClass);
        }
        UpdateLabelSizes(_settingValue.Value);
    }
}
