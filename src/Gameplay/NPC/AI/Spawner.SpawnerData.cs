namespace Gameplay.NPC.AI
{
    public partial class Spawner
    {
        /// <summary>
        /// The profile the spawner runs on: the one it was last set up from, else the profile its
        /// identifier refers to; null when neither is there.
        /// </summary>
        public SpawnerProfile spawnerData => SpawnerProfile != null ? SpawnerProfile : Identifier?.Get() as SpawnerProfile;
    }
}
