using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// The class list side of StateVE: each state key puts its value on the element as a class. A
/// removed state keeps its key and value but its class stays off until the state is set to
/// another value or AddStates puts every state back.
/// </summary>
public partial class StateVE
{
    public const string STATE_KEY = "state";
    public const string ActiveState = "active";
    public const string NormalState = "normal";

    /// <summary>On or off: the element carries the active class while on and the normal class while off.</summary>
    public bool State
    {
        get => HasClassState(STATE_KEY, ActiveState);
        set => SetClassState(STATE_KEY, value ? ActiveState : NormalState);
    }

    /// <summary>The value each removed key had when its class was taken off.</summary>
    public readonly Dictionary<string, string> _removedStates = new Dictionary<string, string>();

    public StateVE()
    {
    }

    /// <summary>Starts with the given state on, as a state whose key is its own class; null starts with none.</summary>
    public StateVE(string initialState)
    {
        if (!string.IsNullOrEmpty(initialState))
            SetClassState(initialState, initialState);
    }

    public void RemoveInList(string state)
    {
        if (states.TryGetValue(state, out string value))
        {
            if (!string.IsNullOrEmpty(value))
            {
                RemoveFromClassList(value);
                stateTarget?.RemoveFromClassList(value);
            }
            _removedStates[state] = value;
        }
    }

    /// <summary>Puts on the class of every state, except those removed and not set to a new value since.</summary>
    public void UpdateState()
    {
        var applied = new List<string>();
        foreach (KeyValuePair<string, string> state in states)
        {
            if (_removedStates.TryGetValue(state.Key, out string removed) && removed == state.Value)
                continue;
            _removedStates.Remove(state.Key);
            if (string.IsNullOrEmpty(state.Value))
                continue;
            AddToClassList(state.Value);
            stateTarget?.AddToClassList(state.Value);
            applied.Add(state.Value);
        }
        currentState = string.Join(" ", applied);
    }

    public void AddStates()
    {
        _removedStates.Clear();
        UpdateState();
    }
}
