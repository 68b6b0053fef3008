namespace Gameplay.NPC.AI
{
    public partial class Spawner
    {
        private SpawnerProfile spawnerProfile;

        /// <summary>
        /// The profile the spawner was last set up from; setting one sets the spawner up from it.
        /// </summary>
        public SpawnerProfile SpawnerProfile
        {
            get => spawnerProfile;
            set
            {
                spawnerProfile = value;
                if (value != null)
                {
                    InitSpawner(value);
                }
            }
        }

        /// <summary>
        /// Lets the director tick the spawner again.
        /// </summary>
        public void Enable()
        {
            gameObject.SetActive(true);
            enabled = true;
        }

        /// <summary>
        /// Stops the spawner without removing it; the director skips it until it is enabled.
        /// </summary>
        public void Disable()
        {
            enabled = false;
            gameObject.SetActive(false);
        }
    }
}
