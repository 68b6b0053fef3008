namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// How the player's character is driven now; Normal until set.
        /// </summary>
        public BehaviorMode BehaviorMode { get; set; } = BehaviorMode.Normal;
    }
}
