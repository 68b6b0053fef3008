using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What scouts read of a craft: its scale, its speed and its crew's view.
    /// </summary>
    public partial class SpaceCraft
    {
        /// <summary>
        /// World units per metre of a craft.
        /// </summary>
        public const float Scale = 1f;

        public SpaceCraftVesselStatus VesselStatus => new SpaceCraftVesselStatus(this);

        public SpaceCraftCrew Player => new SpaceCraftCrew();
    }

    /// <summary>
    /// A craft's motion as its instruments show it.
    /// </summary>
    public class SpaceCraftVesselStatus
    {
        private readonly SpaceCraft _craft;

        public SpaceCraftVesselStatus(SpaceCraft craft)
        {
            _craft = craft;
        }

        public float SpeedKph => _craft.Velocity.magnitude * 3.6f;
    }

    /// <summary>
    /// The crew aboard a craft, as the local player sees it.
    /// </summary>
    public class SpaceCraftCrew
    {
        /// <summary>
        /// The camera the local player looks through.
        /// </summary>
        public Transform Camera => UnityEngine.Camera.main != null ? UnityEngine.Camera.main.transform : null;
    }
}
