using System.Collections.Generic;
using System.Linq;

public partial class StateVE
{
    /// <summary>
    /// The element's states now: compared as text it is the value of the main state (under
    /// STATE_KEY), null when it has none; its value lists every state the element shows.
    /// </summary>
    public StateValue state => new StateValue(
        states.TryGetValue(STATE_KEY, out string value) && !_removedStates.ContainsKey(STATE_KEY) ? value : null,
        states.Where(s => !_removedStates.ContainsKey(s.Key)).Select(s => s.Value).ToList());

    /// <summary>
    /// The states of an element at one moment (see state).
    /// </summary>
    public readonly struct StateValue
    {
        public readonly string main;
        public readonly IReadOnlyCollection<string> value;

        public StateValue(string main, IReadOnlyCollection<string> value)
        {
            this.main = main;
            this.value = value;
        }

        public static implicit operator string(StateValue state) => state.main;

        public static bool operator ==(StateValue state, string other) => state.main == other;

        public static bool operator !=(StateValue state, string other) => state.main != other;

        public override bool Equals(object obj) => obj is StateValue other ? other.main == main : obj is string text && text == main;

        public override int GetHashCode() => main == null ? 0 : main.GetHashCode();

        public override string ToString() => main;
    }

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
