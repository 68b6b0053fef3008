using System.Collections.Generic;
using SYSALIN.Network;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using Gameplay.Ship.VoidJump;
using UnityEngine;

/// <summary>
/// This component scans for dangerous objects around the current player ship position.
/// </summary>
public class SpaceObjectDangerDetector : MonoBehaviour
{
    /// <summary>
    /// Scan period in seconds, about three scans per second.
    /// </summary>
    public const float UPDATE_INTERVAL = 0.33f;
    /// <summary>
    /// Objects farther away than this distance are never counted as dangerous.
    /// </summary>
    public const float MAX_DISTANCE_FOR_BEING_DANGEROBJECT = 300;
    /// <summary>
    /// Danger factor at or above which an object counts as dangerous.
    /// </summary>
    public const float MIN_DANGER_THRESHOLD = 0.9f;

    public readonly AutoUnsubscribeCollection _listeners = new();
    public readonly ISet<OrbitObject> _dangerObjects = new HashSet<OrbitObject>();

    /// <summary>
    /// Time after which the next scan may run.
    /// </summary>
    public float _nextUpdate;
    /// <summary>
    /// Danger factor from the previous scan.
    /// </summary>
    public float _lastDangerFactor;
}
