public partial class StateVE
{
    /// <summary>
    /// The value of the element's main state (under STATE_KEY); null when it has none.
    /// </summary>
    public string state => states.TryGetValue(STATE_KEY, out string value) && !_removedStates.ContainsKey(STATE_KEY) ? value : null;

    /// <summary>
    /// Puts the main state to the given value.
    /// </summary>
    public void SetState(string value)
    {
        SwitchState(value);
    }

    /// <summary>
    /// Takes the main state off, back to the default look.
    /// </summary>
    public void SetState()
    {
        RemoveState(STATE_KEY);
    }

    public void RemoveState()
    {
        RemoveState(STATE_KEY);
    }

    /// <summary>
    /// Adds a state that is its own class (a flag such as "selected").
    /// </summary>
    public void AddState(string flag)
    {
        SetClassState(flag, flag);
    }
}
