using System;

namespace Gameplay.NPC.AI
{
    public partial class Spawner
    {
        /// <summary>
        /// Raised when the number of NPCs the spawner wants changes.
        /// </summary>
        public event Action onNumberOfNpcsChanged;

        /// <summary>
        /// The number of NPCs the spawner wants out: its target intensity.
        /// </summary>
        public int getDesiredNumberOfNpcs => TargetIntensity;

        /// <summary>
        /// Tells the listeners the number of NPCs the spawner wants now.
        /// </summary>
        public void UpdateNumberOfNpcWanted()
        {
            onNumberOfNpcsChanged?.Invoke();
        }
    }
}
