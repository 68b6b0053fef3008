namespace SYSALIN.Utils.SimpleFsm
{
    /// <summary>
    /// A state is made from its three callbacks, any of which may be null.
    /// </summary>
    public partial class State
    {
        public State(StateDelegate onEnter, StateDelegate onUpdate, StateDelegate onExit)
        {
            this.onEnter = onEnter;
            this.onUpdate = onUpdate;
            this.onExit = onExit;
        }
    }
}
