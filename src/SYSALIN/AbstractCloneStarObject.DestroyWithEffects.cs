namespace SYSALIN
{
    public abstract partial class AbstractCloneStarObject
    {
        /// <summary>
        /// Destroys the object, first playing its destruction effects when asked.
        /// </summary>
        public void Destroy(bool withEffects)
        {
            if (withEffects)
                TriggerDestroyEffects();
            Destroy();
        }
    }
}
