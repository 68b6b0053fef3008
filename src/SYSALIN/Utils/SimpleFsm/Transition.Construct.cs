namespace SYSALIN.Utils.SimpleFsm
{
    public partial class Transition
    {
        /// <summary>
        /// Leads from one state to another when the condition holds.
        /// </summary>
        public Transition(State from, State to, TransitionDelegate condition)
        {
            this.from = from;
            this.to = to;
            this.condition = condition;
        }
    }
}
