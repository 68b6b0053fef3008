namespace SYSALIN.Utils
{
    /// <summary>
    /// The initial-parent path of ObjectRegistry's parenting event.
    /// </summary>
    public partial class ObjectRegistry
    {
        /// <summary>
        /// The first parenting of a newly registered object: it takes the parent as it stands,
        /// with no position to carry over. Unregistered ids are ignored.
        /// </summary>
        public void InitialParentEvent(int viewID, int parentId)
        {
            if (!registeredObjects.TryGetValue(viewID, out var registered) || !(registered is SYSALIN.Game.SpaceObjects.IOrbitObject orbitObject))
            {
                return;
            }

            registeredObjects.TryGetValue(parentId, out var parent);
            orbitObject.SetParent(parent as SYSALIN.Game.SpaceObjects.IOrbitObject);
        }
    }
}
