using System;
using System.Collections.Generic;
using UnityEngine;
using FsmState = SYSALIN.Utils.SimpleFsm.State;

namespace SYSALIN.Utils.SimpleFsm
{
    /// <summary>
    /// Which of a node's transitions a builder adds: override transitions are checked before
    /// fallback ones, each kind in the order it was added.
    /// </summary>
    public enum StateType
    {
        Fallback,
        Override
    }

    /// <summary>
    /// One state of a <see cref="SimpleFsm"/> made of logics: its main logic and the entry logics
    /// that run with it (entered and updated before it, left with it), and its transitions to other
    /// nodes, the first that holds taken before the node updates.
    /// </summary>
    public class StateNode
    {
        public readonly FsmState state;
        public readonly List<AbstractStateLogic> entries = new List<AbstractStateLogic>();
        public readonly List<Transition> transitions = new List<Transition>();
        private int _overrideCount;
        private AbstractStateLogic _main;

        /// <summary>
        /// When the machine last entered this node.
        /// </summary>
        public float enterTime;

        public StateNode()
        {
            state = new FsmState(Enter, Update, Exit) { node = this };
        }

        /// <summary>
        /// The node's main logic.
        /// </summary>
        public AbstractStateLogic State
        {
            get => _main;
            set
            {
                _main = value;
                value.stateNode = state;
            }
        }

        /// <summary>
        /// The main logic and the entry logics.
        /// </summary>
        public IEnumerable<AbstractStateLogic> Logics
        {
            get
            {
                foreach (var entry in entries) yield return entry;
                if (_main != null) yield return _main;
            }
        }

        /// <summary>
        /// Adds a logic that runs with this node.
        /// </summary>
        public StateNode Entry(AbstractStateLogic logic)
        {
            entries.Add(logic);
            logic.stateNode = state;
            return this;
        }

        public StateNodeTransitionBuilder As(StateType type) => new StateNodeTransitionBuilder(this, type);

        public StateNodeTransitionBuilder Override() => As(StateType.Override);

        public StateNodeTransitionBuilder.Pending OverrideOnCondition(Func<bool> condition) => Override().TransitionOnCondition(condition);

        public void AddTransition(StateType type, StateNode to, TransitionDelegate condition)
        {
            var transition = new Transition(state, to.state, condition);
            if (type == StateType.Override)
            {
                transitions.Insert(_overrideCount++, transition);
            }
            else
            {
                transitions.Add(transition);
            }
        }

        private void Enter()
        {
            enterTime = Time.time;
            foreach (var logic in Logics) logic.LogicEnter();
        }

        private void Update()
        {
            foreach (var logic in Logics) logic.LogicUpdate();
        }

        private void Exit()
        {
            foreach (var logic in Logics) logic.LogicExit();
        }
    }

    /// <summary>
    /// Adds transitions of one kind to a node: each condition, then its target node with To.
    /// </summary>
    public class StateNodeTransitionBuilder
    {
        public readonly StateNode from;
        public readonly StateType type;

        public StateNodeTransitionBuilder(StateNode from, StateType type)
        {
            this.from = from;
            this.type = type;
        }

        public Pending Transition(AbstractTransitionLogic logic) => new Pending(this, logic.EvaluateConditionBase);

        public Pending TransitionOnCondition(Func<bool> condition) => new Pending(this, () => condition());

        /// <summary>
        /// Holds on a step with the chance <paramref name="chance"/> gives (0 to 1).
        /// </summary>
        public Pending TransitionOnRandomCondition(Func<float> chance) => new Pending(this, () => UnityEngine.Random.value < chance());

        /// <summary>
        /// Holds once the node has been current for longer than <paramref name="seconds"/> gives.
        /// </summary>
        public Pending TransitionOnTimerStartingFromState(Func<float> seconds) => new Pending(this, () => Time.time - from.enterTime > seconds());

        /// <summary>
        /// A condition waiting for the node it leads to.
        /// </summary>
        public class Pending
        {
            private readonly StateNodeTransitionBuilder _builder;
            private readonly TransitionDelegate _condition;

            public Pending(StateNodeTransitionBuilder builder, TransitionDelegate condition)
            {
                _builder = builder;
                _condition = condition;
            }

            public StateNode To(StateNode to)
            {
                _builder.from.AddTransition(_builder.type, to, _condition);
                return _builder.from;
            }
        }
    }
}
