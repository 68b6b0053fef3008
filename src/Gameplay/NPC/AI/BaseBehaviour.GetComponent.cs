namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The behaviour of type T on the same AI; null without an AI or such a behaviour.
        /// </summary>
        public T GetComponent<T>() where T : class
        {
            return ai != null ? ai.GetBehaviour(typeof(T)) as T : null;
        }
    }
}
