namespace Gameplay.Perks
{
    /// <summary>
    /// A perk that a player has equipped: the perk's data and the level it is equipped at.
    /// </summary>
    public class EquippedPerk
    {
        /// <summary>
        /// One perk as equipped.
        /// </summary>
        public class Entry
        {
            public PerkBuff data;
            public int level;
        }

        public Entry perk;
    }
}
