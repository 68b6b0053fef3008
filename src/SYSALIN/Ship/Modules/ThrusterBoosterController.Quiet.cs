using System;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The drive the boosters serve, and the silent-mode switch as the boosters see it.
    /// </summary>
    public partial class ThrusterBoosterController
    {
        /// <summary>
        /// The void drive whose jumps the boosters help; each booster takes it from here.
        /// </summary>
        [SerializeField] public VoidDriveModule _impulseDrive;

        /// <summary>
        /// True while silent mode keeps the thrusters quiet.
        /// </summary>
        public bool IsQuiet { get; private set; }

        /// <summary>
        /// Raised when a crew member operates the silent-mode switch on this client.
        /// </summary>
        public Action OperatedOn;

        public void SetQuietThrusterState(bool quiet)
        {
            IsQuiet = quiet;
        }

        public void OnOperatedOn()
        {
            OperatedOn?.Invoke();
        }
    }
}
