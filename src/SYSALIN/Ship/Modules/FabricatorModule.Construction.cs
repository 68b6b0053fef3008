using SYSALIN.Space;

namespace SYSALIN.Ship.Modules
{
    public partial class FabricatorModule
    {
        /// <summary>
        /// True once the fabricator itself has been built (it is no longer under construction).
        /// </summary>
        public bool isFabricatorConstructionComplete => !IsConstructing;

        /// <summary>
        /// True while the fabricator's vessel is shown in build mode.
        /// </summary>
        [System.NonSerialized] public bool IsInBuildMode;

        /// <summary>
        /// The network object of the vessel the fabricator is built into; null outside one.
        /// </summary>
        public NetworkObject _vesselNetObject
        {
            get
            {
                var vessel = GetComponentInParent<OrbitObject>();
                return vessel != null ? vessel.obj : null;
            }
        }
    }
}
