namespace Gameplay.NPC.AI
{
    public abstract partial class BaseAction
    {
        /// <summary>
        /// Whether the action is under way (its state is Doing).
        /// </summary>
        public bool InProgress => State == ActionState.Doing;

        /// <summary>
        /// Runs one tick of the action.
        /// </summary>
        public void ProcessTick()
        {
            Tick();
        }
    }
}
