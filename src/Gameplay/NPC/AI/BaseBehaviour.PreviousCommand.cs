namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The command the AI was carrying out before its current one; null without one.
        /// </summary>
        public BaseCommand previousCommand => ai != null ? ai.PreviousCommand : null;
    }
}
