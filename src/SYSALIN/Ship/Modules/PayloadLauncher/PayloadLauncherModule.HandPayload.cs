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
        [NonSerialized] public PayloadLauncherOwner _ownerController;

        /// <summary>
        /// Whoever holds the launcher: a primed payload is drawn to its position. Until something
        /// else is set, the owner on the launcher's own hull (added there on first use), so the
        /// ship holds it; null for a launcher on no hull.
        /// </summary>
        public PayloadLauncherOwner OwnerController
        {
            get
            {
                if (_ownerController != null)
                    return _ownerController;
                var hull = Node;
                if (hull == null)
                    return null;
                var owner = hull.GetComponent<PayloadLauncherOwner>();
                return owner != null ? owner : hull.gameObject.AddComponent<PayloadLauncherOwner>();
            }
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
