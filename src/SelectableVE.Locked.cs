/// <summary>
/// An entry locked whatever its other states: it shows the locked style and its owner does not
/// let it be picked.
/// </summary>
public partial class SelectableVE
{
    public const string LOCKED_STYLE = "locked";

    private bool _lockedOverride;

    public bool lockedOverride
    {
        get => _lockedOverride;
        set
        {
            _lockedOverride = value;
            EnableInClassList(LOCKED_STYLE, value);
        }
    }
}
