namespace BufferedEvents.Impacts
{
    public partial class VFXImpactsProcessor
    {
        /// <summary>
        /// Gives every visual still playing back to its pool and forgets the tracked ones.
        /// </summary>
        public void ClearAllVisuals()
        {
            foreach (var pool in _visualPools.Values)
            {
                pool.ReleaseAll();
            }
            instantiatedDamageVisuals.Clear();
            instantiatedDefenseVisuals.Clear();
            currentFrameDamageVisuals.Clear();
            currentFrameDefenseVisuals.Clear();
        }
    }
}
