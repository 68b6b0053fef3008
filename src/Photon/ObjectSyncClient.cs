using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The client side of the synced scene objects: the objects and transforms known by network id,
/// and the position and scale changes asked of them that have not gone out yet.
/// </summary>
public static class ObjectSyncClient
{
    public static readonly Dictionary<int, Transform> transforms = new Dictionary<int, Transform>();

    public static readonly Dictionary<int, GameObject> objects = new Dictionary<int, GameObject>();

    public static readonly Dictionary<int, Vector3> positionRequests = new Dictionary<int, Vector3>();

    public static readonly Dictionary<int, Vector3> scaleRequests = new Dictionary<int, Vector3>();
}
