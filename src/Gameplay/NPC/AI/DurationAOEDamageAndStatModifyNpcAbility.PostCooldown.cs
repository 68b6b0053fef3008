namespace Gameplay.NPC.AI
{
    public partial class DurationAOEDamageAndStatModifyNpcAbility
    {
        /// <summary>
        /// The cooldown is over: the damage clock starts again from zero for the next cast.
        /// </summary>
        public void OnPostCooldown(BaseToggleableAbility ability)
        {
            timeCounter = 0f;
        }
    }
}
