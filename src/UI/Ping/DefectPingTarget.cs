/*
 * A ping target finder whose GetTarget always yields no item and a zero local position; the static
 * hit cache is not touched here.
 */
using Gameplay.Defects;
using System;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class DefectPingTarget : PingTargetFinder
    {
        public static RaycastHit[] _raycastHitCache;

        public override PingableItem GetTarget(out Vector3 localPos)
        {
            localPos = Vector3.zero;
            return null;
        }
    }
}
