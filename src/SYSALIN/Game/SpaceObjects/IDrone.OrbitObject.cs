using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects
{
    public partial interface IDrone
    {
        /// <summary>
        /// The drone as an orbit object, or null when it is none.
        /// </summary>
        OrbitObject GetOrbitObject() => this as OrbitObject;

        /// <summary>
        /// The drone is gone as a threat: its crew's focus is cleared.
        /// </summary>
        void OnDroneDestroyed() => GetOrbitObject()?.OnFocusLost(null);
    }
}
