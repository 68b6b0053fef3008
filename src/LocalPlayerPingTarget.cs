/*
 * Pings the item the base finder locates in world space, placing the ping at the serialized Offset
 * when an item is found and at zero otherwise.
 */
using System;
using UI.Ping;
using UnityEngine;

[Serializable]
public class LocalPlayerPingTarget : PingTargetFinder
{
    public Vector3 Offset;

    public override PingableItem GetTarget(out Vector3 localPos)
    {
        if (!playerChecker.IsAtFollowPoseTarget)
        {
            localPos = Vector3.zero;
            return null;
        }
        var target = GetPingableItemInWorldSpace();
        if (target != null)
        {
            localPos = Offset;
        }
        else
        {
            localPos = Vector3.zero;
        }
        return target;
    }
}
