namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The AI that runs this behaviour (the same as ai).
        /// </summary>
        public NpcAI _ai => ai;

        /// <summary>
        /// The transform of the AI that runs this behaviour.
        /// </summary>
        public UnityEngine.Transform transform => ai != null ? ai.transform : null;
    }
}
