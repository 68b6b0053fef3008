/*
 * A small finite state machine. A dictionary maps each state to its outgoing transitions, and
 * AddState and AddTransition build that graph. TransitionTo runs the old state's OnExit, then the
 * new state's OnEnter, then raises stateChanged. UpdateFsm runs the current state's OnUpdate, and
 * EvaluateTransitions takes the first transition whose condition holds. State, Transition and the
 * two abstract logic classes only hold delegates, names and an inversion flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SYSALIN.Utils.SimpleFsm
{
    public partial class SimpleFsm
    {
        public readonly IDictionary<State, ICollection<Transition>> states = new Dictionary<State, ICollection<Transition>>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public State AddState(StateDelegate onEnter, StateDelegate onUpdate, StateDelegate onExit)
        {
            State result = null;
            // If a state with the same three delegates is already registered, this returns null
            // rather than the existing state.
            if (!states.Keys.Any(x => x.OnEnter == onEnter
                    && x.OnUpdate == onUpdate
                    && x.OnExit == onExit)
                )
            {
                result = new State(onEnter, onUpdate, onExit);
                // Every new state starts with an empty transition list, which AddTransition and
                // EvaluateTransitions expect to find.
                states[result] = new List<Transition>();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Transition AddTransition(State from, State to, TransitionDelegate condition)
        {
            // Throws KeyNotFoundException when from was never added with AddState.
            var transitions = states[from];
            // Only one transition per target: a second call with the same from and to returns the
            // first transition and ignores the new condition.
            var result = transitions.FirstOrDefault(x => x.To == to);
            if (result == null)
            {
                result = new Transition(from, to, condition);
                transitions.Add(result);
            }
            return result;
        }

        public event Action<State> stateChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveState(State state)
        {
            // Transitions in other states that lead to the removed state are left in place.
            return states.Remove(state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveTransition(Transition transition)
        {
            return states[transition.From].Remove(transition);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopFsm()
        {
            // Only forgets the current state, with no OnExit call and no stateChanged event.
            currentState = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TransitionTo(State state, bool forceEnter = false)
        {
            // Asking for the current state does nothing unless forceEnter is set, and even then
            // only OnEnter runs again, without OnExit or stateChanged.
            if (currentState != state)
            {
                if (currentState != null)
                    currentState.OnExit?.Invoke();
                currentState = state;
                // state is dereferenced here, so passing null throws after the old state's OnExit
                // has already run.
                state.OnEnter?.Invoke();
                stateChanged?.Invoke(currentState);
            }
            else if (forceEnter)
            {
                currentState.OnEnter?.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateFsm()
        {
            currentState?.OnUpdate?.Invoke();
        }

        public State currentState;
        /// <summary>
        /// Setting this skips every enter and exit callback and stateChanged, unlike TransitionTo.
        /// </summary>
        public State CurrentState
        {
            get => currentState;
            set
            {
                currentState = value;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EvaluateTransitions()
        {
            // Checks transitions in the order they were added and takes at most one per call. A
            // null current state makes the dictionary lookup throw.
            foreach (var transition in states[currentState])
            {
                if (transition.condition())
                {
                    TransitionTo(transition.To);
                    break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentStateName()
        {
            return GetStateName(currentState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetStateName(State state)
        {
            if (state != null)
            {
                // Uses the state's name when it has one, otherwise the object's ToString, and an
                // empty string for a null state.
                if (!string.IsNullOrEmpty(state.name))
                    return state.name;
                return state.ToString();
            }
            return String.Empty;
        }

        public bool IsRunning => currentState != null;
    }

    public partial class State
    {
        public readonly StateDelegate onEnter;

        public StateDelegate OnEnter => onEnter;

        public readonly StateDelegate onUpdate;

        public StateDelegate OnUpdate => onUpdate;

        public readonly StateDelegate onExit;

        public StateDelegate OnExit => onExit;

        public string name;

        public string Name => name;
    }

    public partial class Transition
    {
        public readonly State from;

        public State From => from;

        public readonly State to;

        public State To => to;


        public readonly TransitionDelegate condition;

        public TransitionDelegate Condition => condition;
    }

    public abstract partial class AbstractStateLogic
    {
        public readonly State state;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void LogicEnter()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void LogicExit()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void LogicUpdate()
        {

        }

        public State State => state;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            var result = string.Empty;
            // Same naming rule as GetStateName, giving an empty string when there is no state.
            if (state != null)
            {
                if (!string.IsNullOrEmpty(state.name))
                    result = state.name;
                else
                    result = state.ToString();
            }
            return result;
        }
    }
    public abstract class AbstractTransitionLogic
    {
        public readonly bool invertCondition;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool EvaluateCondition()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EvaluateConditionBase()
        {
            // When invertCondition is true the result is negated, so a subclass that keeps the
            // default false gets true.
            var result = EvaluateCondition();
            if (invertCondition) result = !result;
            return result;
        }
    }
}
