namespace SYSALIN.Rewards
{
    public partial class RewardModel
    {
        /// <summary>
        /// Whether the player already owned what this reward gives.
        /// </summary>
        public bool IsDuplicate;
    }
}
