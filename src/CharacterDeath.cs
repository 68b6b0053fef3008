using System;
using UnityEngine;

/// <summary>
/// A character's death: the state it puts the character in, the reaction it plays, and the
/// listeners of the character's state changes while it is dead.
/// </summary>
public class CharacterDeath : MonoBehaviour
{
    /// <summary>
    /// The character state that death turns on.
    /// </summary>
    public string AssignedState = "Death";

    public StringAsset DeathReaction;

    public StateChangeEvent OnStateChange = new StateChangeEvent();

    /// <summary>
    /// Tells the listeners that the character entered this state.
    /// </summary>
    public void ChangeState(string stateId)
    {
        OnStateChange.Raise(new StateChange { ID = stateId });
    }

    /// <summary>
    /// A state the character entered.
    /// </summary>
    public class StateChange
    {
        public string ID;
    }

    /// <summary>
    /// Listeners of state changes: ones that read the new state and ones that only need to know
    /// a change happened. Added and removed with += and -=.
    /// </summary>
    public class StateChangeEvent
    {
        private Action<StateChange> _withState;
        private Action _plain;

        public static StateChangeEvent operator +(StateChangeEvent e, Action<StateChange> listener)
        {
            e._withState += listener;
            return e;
        }

        public static StateChangeEvent operator -(StateChangeEvent e, Action<StateChange> listener)
        {
            e._withState -= listener;
            return e;
        }

        public static StateChangeEvent operator +(StateChangeEvent e, Action listener)
        {
            e._plain += listener;
            return e;
        }

        public static StateChangeEvent operator -(StateChangeEvent e, Action listener)
        {
            e._plain -= listener;
            return e;
        }

        public void Raise(StateChange change)
        {
            _withState?.Invoke(change);
            _plain?.Invoke();
        }
    }
}
