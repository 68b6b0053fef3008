namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// Has the AI look round for targets; its scan actions pick what to attack.
        /// </summary>
        public void ScanForTargetsToAttack()
        {
            if (ai != null)
            {
                ai.ScanForTargetsToAttack();
            }
        }
    }
}
