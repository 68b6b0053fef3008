namespace SYSALIN
{
    /// <summary>
    /// Destroying a clone-star object with its destruction effects. An extension rather than an
    /// overload on the class, so that the class's own Destroy(gameObject) calls still reach
    /// UnityEngine.Object.Destroy (a GameObject converts to bool and would pick the overload).
    /// </summary>
    public static class AbstractCloneStarObjectDestroyExtensions
    {
        /// <summary>
        /// Destroys the object, first playing its destruction effects when asked.
        /// </summary>
        public static void Destroy(this AbstractCloneStarObject cloneStarObject, bool withEffects)
        {
            if (withEffects)
                cloneStarObject.TriggerDestroyEffects();
            cloneStarObject.Destroy();
        }
    }
}
