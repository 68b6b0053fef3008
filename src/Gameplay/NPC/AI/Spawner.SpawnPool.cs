namespace Gameplay.NPC.AI
{
    public partial class Spawner
    {
        /// <summary>
        /// The intensity the scenario sets from outside, replacing the profile's; -1 while none is set.
        /// </summary>
        public int spawnPoolCountOverride = -1;

        /// <summary>
        /// Sets the intensity the spawner fills up to from a count worked out by the scenario.
        /// </summary>
        public void SetSpawnPoolCountOverride(int count)
        {
            spawnPoolCountOverride = count;
            SetTargetIntensity(count);
        }
    }
}
