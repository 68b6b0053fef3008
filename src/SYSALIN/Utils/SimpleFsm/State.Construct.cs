namespace SYSALIN.Utils.SimpleFsm
{
    public partial class State
    {
        /// <summary>
        /// A state is its three callbacks; any of them may be null.
        /// </summary>
        public State(StateDelegate onEnter, StateDelegate onUpdate, StateDelegate onExit)
        {
            this.onEnter = onEnter;
            this.onUpdate = onUpdate;
            this.onExit = onExit;
        }

        /// <summary>
        /// A named state, for logs and lookups by name.
        /// </summary>
        public State(string name, StateDelegate onEnter, StateDelegate onUpdate, StateDelegate onExit = null)
            : this(onEnter, onUpdate, onExit)
        {
            this.name = name;
        }
    }
}
