/*
 * Returns the stored look direction instead of computing a new one when the caller passes
 * Vector3.positiveInfinity as the look position and the local main player exists and is alive.
 */
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun.Character;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Utility;
using UnityEngine;

public class CustomPunLookSource : PunLookSource
{
    public override Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread)
    {
        var MainPlayer = SYSALIN.Game.Player.LocalPlayer.MainPlayer;

        if (MainPlayer != null && MainPlayer.IsAlive && lookPosition.Equals(Vector3.positiveInfinity))
        {
            return m_LookDirection;
        }

        // Every other case, including a missing or dead main player, uses the base calculation.
        return base.LookDirection(lookPosition, characterLookDirection, layerMask, includeRecoil, includeMovementSpread);
    }
}
