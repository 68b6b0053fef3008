/*
 * Pings the object marker that ObjectMarker's screen culling picks, as long as the player is at
 * the follow-pose target. The local position is always zero, and null comes back when no marker is
 * picked.
 */
using System;
using UI.ObjectMarker;
using UI.Ping;
using UnityEngine;

[Serializable]
public class MarkerTarget : PingTargetFinder
{
    [SerializeField]
    public ObjectMarkerData.EMarkerType markerTypes = ObjectMarkerData.EMarkerType.DEFAULT;
    [SerializeField]
    public ObjectMarkerData.EAffiliation markerAffilitaion = ObjectMarkerData.EAffiliation.Any;
    public override PingableItem GetTarget(out Vector3 localPos)
    {
        if (!playerChecker.IsAtFollowPoseTarget)
        {
            localPos = Vector3.zero;
            return null;
        }

        var target = ObjectMarker.DoMarkerScreenCulling();
        if (target != null)
        {
            localPos = Vector3.zero;
            return target.SetPing();
        }
        localPos = Vector3.zero;
        return null;
    }

}
