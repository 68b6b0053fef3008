namespace SYSALIN.Utils
{
    public partial interface ICloneStarObject
    {
        /// <summary>
        /// The bus that streams this object; null when none is in the scene.
        /// </summary>
        SYSALIN.Network.AbstractBus Bus => (this as AbstractCloneStarObject)?.Bus;

        /// <summary>
        /// Takes one more photon view as this object's own.
        /// </summary>
        void OnNewViewOwned(int viewId)
        {
            (this as AbstractCloneStarObject)?.ViewIDs.Add(viewId);
        }
    }
}
