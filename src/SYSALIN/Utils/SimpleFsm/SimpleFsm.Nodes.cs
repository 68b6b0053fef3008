using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Utils.SimpleFsm
{
    /// <summary>
    /// Machines built from <see cref="StateNode"/>s: the nodes reachable from the one set join the
    /// machine with their transitions.
    /// </summary>
    public partial class SimpleFsm
    {
        public readonly List<StateNode> nodes = new List<StateNode>();

        public void SetState(StateNode node, bool forceEnter = false)
        {
            Join(node);
            SetState(node.state, forceEnter);
        }

        /// <summary>
        /// Every logic of type <typeparamref name="T"/> in the machine's nodes.
        /// </summary>
        public IEnumerable<T> GetAllOfType<T>() where T : AbstractStateLogic
        {
            return nodes.SelectMany(node => node.Logics).OfType<T>().Distinct();
        }

        private void Join(StateNode node)
        {
            if (nodes.Contains(node))
            {
                return;
            }
            nodes.Add(node);
            states[node.state] = node.transitions;
            foreach (var transition in node.transitions)
            {
                Join(transition.To.node);
            }
        }
    }

    public partial class State
    {
        /// <summary>
        /// The node this state runs, when it is a node's.
        /// </summary>
        public StateNode node;
    }

    public abstract partial class AbstractStateLogic
    {
        /// <summary>
        /// The state of the node this logic runs in.
        /// </summary>
        public State stateNode;
    }
}
