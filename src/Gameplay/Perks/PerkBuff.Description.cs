namespace Gameplay.Perks
{
    public partial class PerkBuff
    {
        /// <summary>
        /// What the perk shows as its header and description: its name and the mods of its
        /// levels.
        /// </summary>
        public PerkBuffDescription GetDescriptiveModifierSource()
        {
            return new PerkBuffDescription(this);
        }
    }
}
