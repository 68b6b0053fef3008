using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public partial class PrefabSpawnerSync
{
    /// <summary>
    /// Spawn requests waiting for the frame's network sync to be submitted.
    /// </summary>
    public readonly List<(GUIDUnion guid, Vector3 position, Quaternion rotation)> pendingFenbeRoSpawns =
        new List<(GUIDUnion guid, Vector3 position, Quaternion rotation)>();

    /// <summary>
    /// Queues the request; it is sent to every client after the frame's network sync.
    /// </summary>
    public void SpawnFenbeRoObject_RPC(GUIDUnion guid, Vector3 position, Quaternion rotation)
    {
        pendingFenbeRoSpawns.Add((guid, position, rotation));
    }

    /// <summary>
    /// Sends the queued spawn requests to every client, the guid packed as ints.
    /// </summary>
    public void DoAfterPollNetworkSync()
    {
        if (pendingFenbeRoSpawns.Count == 0)
        {
            return;
        }
        var requests = pendingFenbeRoSpawns.ToArray();
        pendingFenbeRoSpawns.Clear();
        foreach (var request in requests)
        {
            int[] guidInts = IntConverter.ByteArrayToIntArray(request.guid.ToGuid().ToByteArray());
            photonView.RPC(nameof(SpawnFenbeRoObjectInSector), RpcTarget.All, guidInts, request.position, request.rotation);
        }
    }
}
