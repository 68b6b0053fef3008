namespace GUITemplate
{
    /// <summary>
    /// The handles of the GUI's templates: how a user gets access to player content, the lock
    /// states of player content, and the chat line templates.
    /// </summary>
    public static class GuiTemplateHandleCG
    {
        /// <summary>
        /// How a user gets access to a piece of player content.
        /// </summary>
        public enum USER_ACCESS
        {
            FREE,
            GATCHA,
            DLC
        }

        /// <summary>
        /// Whether the player has a piece of player content.
        /// </summary>
        public enum PLAYER_PLAYERCONTENT_LOCK_STATE
        {
            LOCKED,
            UNLOCKED_OWN
        }

        /// <summary>
        /// The chat line shown when the player claims a reward; {0} is the reward's name.
        /// </summary>
        public const string RewardClaimed = "Reward claimed: {0}";
    }
}
