/*
 * Keeps one state machine per concrete type. States add themselves with RegisterState, ChangeState
 * swaps the current one, and Update ticks it each frame. GetState and IsInState match on exact
 * runtime type, so a subclass never answers a request for its base type. Each switch runs the
 * exit, init and enter hooks in a fixed order and raises OnStateChanged. It then leaves enabled
 * only the new state's component and the IView behaviours under it.
 */
using System.Collections.Generic;
using SYSALIN.GameLoopStateMachine.GameStates;
using ToolClasses;
using UnityEngine;
using Debug = System.Diagnostics.Debug;

namespace SYSALIN.GameLoopStateMachine
{
    public abstract class AbstractStateMachine<T> : Singleton<T> where T : AbstractStateMachine<T>
    {
        public delegate void GameStateHandler(IState oldState, IState newState);

        public event GameStateHandler OnStateChanged;

        [SerializeField] public GSBase startState;
        public readonly List<IState> states = new List<IState>();

        /// <summary>
        /// Setting this directly skips every hook, the event and the enabling pass that ChangeState
        /// performs.
        /// </summary>
        public IState CurrentState { get; set; }

        public void ChangeState<TU>() where TU : IState
        {
            ChangeState(GetState<TU>());
        }

        public void ChangeState(IState newState)
        {
            IState oldState = CurrentState;
            // The old state exits before CurrentState changes, so its OnExit still sees itself as
            // current. On the first switch there is no old state and this step is skipped.
            oldState?.OnExit(newState);
            
            CurrentState = newState;
            if (CurrentState is GSBase newGameState)
            {
                newGameState.OnInit();
            }

            CurrentState?.OnEnter(oldState);
            OnStateChanged?.Invoke(oldState, newState);

            // Passing null, as GetState yields for an unregistered type, clears the current state,
            // and this pass then disables every registered GSBase.
            foreach (var newStateView in states)
            {
                if (newStateView is GSBase gameState)
                {
                    var enabled = false;
                    if (ReferenceEquals(newState, newStateView))
                    {
                        enabled = true;
                    }

                    gameState.enabled = enabled;
                    var childViews = gameState.GetComponentsInChildren<IView>();
                    if (childViews != null)
                    {
                        foreach (var childView in childViews)
                        {
                            if (childView is MonoBehaviour component)
                            {
                                component.enabled = enabled;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first registered state whose type equals TU exactly, or default (null for
        /// reference types) when none does.
        /// </summary>
        public TU GetState<TU>() where TU : IState
        {
            TU state = default;

            foreach (var i in states)
            {
                if (typeof(TU) == i.GetType())
                {
                    state = (TU) i;
                    break;
                }
            }

            return state;
        }

        public virtual void Start()
        {
            ChangeState(startState);
        }

        /// <summary>
        /// Checks whether the current state is of the given type.
        /// </summary>
        public bool IsInState<TU>() where TU : IState
        {
            return typeof(TU) == CurrentState?.GetType();
        }

        public void Update()
        {
            CurrentState?.UpdateState();
        }

        /// <param name="state">The state to register.</param>
        public void RegisterState<TU>(TU state) where TU : GSBase
        {
            // Contains compares the instance itself, so only re-registering the same object
            // reaches the assert; a second object of the same type is added to the list.
            if (!(states.Contains(state)))
            {
                states.Add(state);
            }
            else
            {
                var alreadyAdded = GetState<TU>();
                Debug.Assert(TypeUtils.SameBehaviour(alreadyAdded, state), 
                       $"You have exactly 1 {typeof(TU)} in the scene. " + 
                       "Can't register 2 states of the same type.");
            }
        }
    }
}
