namespace SYSALIN.Game.Player
{
    /// <summary>
    /// How much of one resource the player has taken in.
    /// </summary>
    public class PlayerResourceState
    {
        public PlayerAttributes.Resource Resource;
        public float Value;

        public PlayerResourceState(PlayerAttributes.Resource resource)
        {
            Resource = resource;
        }

        /// <summary>
        /// Adds the amount and hands back the new value.
        /// </summary>
        public float AddResourceValue(float amount)
        {
            Value += amount;
            return Value;
        }
    }
}
