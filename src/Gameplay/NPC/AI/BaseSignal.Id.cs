namespace Gameplay.NPC.AI
{
    public abstract partial class BaseSignal
    {
        /// <summary>
        /// The kind of this signal; None for signals that behaviours tell apart by their class.
        /// </summary>
        public virtual ESignalID GetSignalID()
        {
            return ESignalID.None;
        }
    }
}
