namespace SYSALIN.Utils.SimpleFsm
{
    /// <summary>
    /// A transition is made from its source and target states and the condition that fires it.
    /// </summary>
    public partial class Transition
    {
        public Transition(State from, State to, TransitionDelegate condition)
        {
            this.from = from;
            this.to = to;
            this.condition = condition;
        }
    }
}
