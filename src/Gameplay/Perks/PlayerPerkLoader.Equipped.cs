namespace Gameplay.Perks
{
    public partial class PlayerPerkLoader
    {
        /// <summary>
        /// The perk the player has equipped; null while none is.
        /// </summary>
        public EquippedPerk CurrentlyEquippedPerk;

        public bool HasEquippedPerk => CurrentlyEquippedPerk != null && CurrentlyEquippedPerk.perk != null;
    }
}
