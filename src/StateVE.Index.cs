/// <summary>
/// StateVE switched by the index of a state, as callers cast their own state enums to int.
/// </summary>
public partial class StateVE
{
    public const string IndexStatePrefix = "state-";

    /// <summary>
    /// The index last passed to SetState.
    /// </summary>
    public int StateIndex { get; set; }

    /// <summary>
    /// Puts on the class of the state with this index ("state-0", "state-1", ...) in place of the
    /// previous one.
    /// </summary>
    public void SetState(int state)
    {
        StateIndex = state;
        SwitchState(IndexStatePrefix + state);
    }
}
