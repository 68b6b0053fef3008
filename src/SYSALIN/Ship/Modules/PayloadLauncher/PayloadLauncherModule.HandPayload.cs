using System;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    /// <summary>
    /// The payload primed in this launcher and the one it is primed for.
    /// </summary>
    public partial class PayloadLauncherModule
    {
        [NonSerialized] public Component _ownerController;

        /// <summary>
        /// Whoever holds the launcher: a primed payload is drawn to its position. The launcher's
        /// own ship until something else is set.
        /// </summary>
        public Component OwnerController
        {
            get => _ownerController != null ? _ownerController : Node;
            set => _ownerController = value;
        }

        /// <summary>
        /// The payload last primed in this launcher; cleared when it is let go.
        /// </summary>
        [NonSerialized] public Payload CurrentPayload;

        /// <summary>
        /// True while no launch is running and no payload in this launcher is still primed.
        /// </summary>
        public bool CanLaunchPayload =>
            launchCoroutine == null
            && (CurrentPayload == null || CurrentPayload.State == Payload.PayloadState.Idle);
    }
}
