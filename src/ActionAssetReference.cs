/// <summary>
/// An input action as texts name it: its binding value, the text shown for it, and the text
/// shown when nothing is bound.
/// </summary>
public class ActionAssetReference
{
    /// <summary>
    /// The binding value the action's key binds are looked up by.
    /// </summary>
    public string CurrentValue;

    public string OverrideText;

    public string NoKeybindValue;
}
