namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The player carrying this one; null while nobody does.
        /// </summary>
        public Player CarrierPlayer { get; set; }

        /// <summary>
        /// The throwing ability of the player's character; null without a character.
        /// </summary>
        public CarryableInteract CarryableInteract =>
            TryGetUcc(out var locomotion) ? locomotion.GetAbility<CarryableInteract>() : null;
    }
}
