namespace Gameplay.NPC.AI
{
    public partial class BehSniperAttack
    {
        /// <summary>
        /// Seconds since the warmup idle before the shot began (how far the charge-up has got).
        /// </summary>
        public float fireChargeUp => preIdleAction != null && ai != null && ai.agent != null
            ? (ai.agent.tick - preIdleAction.idleStartTime) * ai.simulationTickPeriod
            : 0f;

        /// <summary>
        /// Seconds the warmup idle before each shot lasts.
        /// </summary>
        public float AttackInterval => preIdleAction != null ? preIdleAction.IdleTime : PreFireIdleTime;
    }
}
