namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The action the behaviour last ran: the AI's active action when it is one of this
        /// behaviour's, else its first action; null when it has none.
        /// </summary>
        public virtual BaseAction ActiveSubAction
        {
            get
            {
                if (Actions == null || Actions.Count == 0)
                {
                    return null;
                }
                if (ai != null && ai.ActiveAction != null && Actions.Contains(ai.ActiveAction))
                {
                    return ai.ActiveAction;
                }
                return Actions[0];
            }
        }
    }
}
