/// <summary>
/// StateVE switched between single states: one class at a time under the state key.
/// </summary>
public partial class StateVE
{
    /// <summary>
    /// The classes the element shows for its states; callers that manage a class themselves keep
    /// it here.
    /// </summary>
    public string Current
    {
        get => currentState;
        set => currentState = value;
    }

    /// <summary>
    /// Takes off the class of the previous state and puts on this one.
    /// </summary>
    public void SwitchState(string state)
    {
        SetClassState(STATE_KEY, state);
    }
}
