/*
 * Finds the pingable object the camera is aimed at when the player is at the follow-pose target.
 * The closest raycast hit must carry an IPingableObject, which is pinged with SetPing's default
 * arguments and supplies the ping's local position. Any missing step returns null and a zero
 * position.
 */
using System;
using UI.Ping;
using UnityEngine;

[Serializable]
public class InteractableClickerPingTarget : PingTargetFinder
{
    public static RaycastHit[] _raycastHitCache = new RaycastHit[12];

    public override PingableItem GetTarget(out Vector3 localPos)
    {
        if (!playerChecker.IsAtFollowPoseTarget)
        {
            localPos = Vector3.zero;
            return null;
        }

        // raycast hit cast with color of target finder
        UI.ObjectMarker.ObjectMarker.RaycastFromCamera(out var closestHit, _raycastHitCache);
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

        var pingTarget = pingableObject.SetPing();
        
        if (pingTarget == null)
        {
            localPos = Vector3.zero;
            return null;
        }

        localPos = pingableObject.GetPingLocalPosition();
        return pingTarget;
    }

}
