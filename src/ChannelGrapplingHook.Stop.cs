using SYSALIN.Game.Player;
using UnityEngine;

public partial class ChannelGrapplingHook
{
    /// <summary>
    /// When true, the player cannot move from the moment the hook is shot until the grapple starts.
    /// </summary>
    [SerializeField]
    public bool disableMovementUntilGrappled;

    /// <summary>The local player's client locomotion (null when there is no local player).</summary>
    public ClientUltimateCharacterLocomotion locomotion => LocalPlayer.Instance != null ? LocalPlayer.Instance.ClientUltimateCharacterLocomotion : null;

    /// <summary>
    /// Ends the grapple: the start delay and listeners are dropped, the hook is destroyed, the
    /// player gets gravity and movement back, and the ability stops.
    /// </summary>
    public void grapplingStop()
    {
        holdMode = false;
        attachedToValidSurface = false;
        blockedLOSCounter = 0;

        if (grapplingStartHandle != null)
        {
            grapplingStartHandle.Stop();
            grapplingStartHandle = null;
        }

        ClientUltimateCharacterLocomotion clientLocomotion = locomotion;
        if (clientLocomotion != null)
        {
            clientLocomotion.OnCharacterCollision.RemoveListener(OnCharacterCollisionWhileGrappling);
            clientLocomotion.OnGroundedChangeListeners.Remove(OnGroundedWhileGrappling);
            clientLocomotion.PreMovementDisabled = false;
            clientLocomotion.MovementDisabled = false;
        }

        if (LocalPlayer.Instance != null && LocalPlayer.Instance.Rigidbody != null)
        {
            LocalPlayer.Instance.Rigidbody.EnableGravity();
        }

        // Stopped first, so the effects still see the hook when they hear the use end.
        if (IsActive)
        {
            StopAbility();
        }

        if (ActiveHeadProjectileInstance != null)
        {
            Object.Destroy(ActiveHeadProjectileInstance.gameObject);
            ActiveHeadProjectileInstance = null;
        }
    }
}
