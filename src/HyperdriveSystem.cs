using UnityEngine;

/// <summary>
/// A ship's hyperdrive: the drives under it, reached through its drives controller.
/// </summary>
public class HyperdriveSystem : MonoBehaviour
{
    /// <summary>
    /// Finds the drives of a hyperdrive among its children.
    /// </summary>
    public class DrivesController
    {
        private readonly HyperdriveSystem _system;

        public DrivesController(HyperdriveSystem system)
        {
            _system = system;
        }

        /// <summary>
        /// The first drive under the hyperdrive; none when it has no drive.
        /// </summary>
        public SpacecraftDriveBase GetSpacecraftDrive()
        {
            return _system != null ? _system.GetComponentInChildren<SpacecraftDriveBase>() : null;
        }
    }

    private DrivesController _drivesController;

    public DrivesController drivesController => _drivesController ??= new DrivesController(this);
}
