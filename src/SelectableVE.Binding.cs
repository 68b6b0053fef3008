public partial class SelectableVE
{
    /// <summary>
    /// The state an entry carries while picked.
    /// </summary>
    public const string SelectedState = SELECTED_STYLE;

    /// <summary>
    /// The asset (a mutator) the entry stands for; unassigned for other entries.
    /// </summary>
    public GUIDUnion bindingPath;
}
