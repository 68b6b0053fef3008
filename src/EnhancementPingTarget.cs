/*
 * Finds a pingable object under the camera's aim for the enhancement ping. It gives up unless the
 * player is at the follow-pose target and not in practice, then raycasts from the camera into a
 * shared 12-entry hit buffer and pings the closest hit's IPingableObject with SetPing(false).
 * Every failure returns null with a zero local position.
 */
using System;
using UI.Ping;
using UnityEngine;

[Serializable]
public class EnhancementPingTarget : PingTargetFinder
{
    public static RaycastHit[] _raycastHitCache = new RaycastHit[12];

    public override PingableItem GetTarget(out Vector3 localPos)
    {
        if (!playerChecker.IsAtFollowPoseTarget)
        {
            localPos = Vector3.zero;
            return null;
        }

        if(playerCharacter.IsInPractice)
        {
            localPos = Vector3.zero;
            return null;
        }

        // raycast hit cast with color of target finder
        UI.ObjectMarker.ObjectMarker.RaycastFromCamera(out var closestHit, _raycastHitCache, Color.yellow);
        if(closestHit == null)
        {
            localPos = Vector3.zero;
            return null;
        }

        if(!closestHit.TryGetComponent(out IPingableObject pingableObject))
        {
            localPos = Vector3.zero;
            return null;
        }

        var pingTarget = pingableObject.SetPing(false);
        
        if (pingTarget == null)
        {
            localPos = Vector3.zero;
            return null;
        }

        localPos = pingableObject.GetPingLocalPosition();
        return pingTarget;
    }

}
