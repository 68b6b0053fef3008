/*
 * Movement modes for controllers; GoTo, not None, is 0 and the default.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    [Serializable]
    public enum MovementMode
    {
        GoTo,
        LookAt,
        None,
        Waypoint,
        MoveTowards,
        Cleared
    }
}
