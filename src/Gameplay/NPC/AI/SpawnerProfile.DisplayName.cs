namespace Gameplay.NPC.AI
{
    public partial class SpawnerProfile
    {
        /// <summary>
        /// The name the profile is shown and matched by: its asset's name.
        /// </summary>
        public string DisplayName => name;
    }
}
