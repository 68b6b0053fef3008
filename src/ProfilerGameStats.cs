/*
 * Declares profiler counters for player ship movement and for the remote-to-host time offset, plus
 * a keyed table of network counters that is filled on demand. Awake creates the shared table,
 * which must exist before SubmitIntData is first called. Each new key gets its own
 * Network-category counter. PrintNetworkData logs incoming Photon bytes and can optionally write a
 * dump file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Photon.Pun;
using Unity.Profiling;
using UnityEngine;
using UnityEngine.Serialization;
using Random = System.Random;

public class ProfilerGameStats : MonoBehaviour
{
    public static readonly ProfilerCounter<float> PlayerShipFrameMovement =
        new(ProfilerCategory.Scripts, "Player Ship Movement (per frame)", ProfilerMarkerDataUnit.Count);

    public static readonly ProfilerCounter<float> PlayerShipVelocity =
        new(ProfilerCategory.Scripts, "Player Velocity (Sector Relative, per second)", ProfilerMarkerDataUnit.Count);

    public static readonly ProfilerCounter<float> PlayerShipKinematicMovementDelta = new(ProfilerCategory.Scripts,
        "Player Movement after second apply per process (per second)",
        ProfilerMarkerDataUnit.Count);

    public static readonly ProfilerCounter<double> RemoteToHostTimeOffset = new(ProfilerCategory.Network,
        "Remote To Host Time offset", ProfilerMarkerDataUnit.Count);

    public static readonly ProfilerCounter<double> RemoteToHostTimeOffsetChange = new(ProfilerCategory.Network,
        "Remote To Host Time Offset changes", ProfilerMarkerDataUnit.Count);

    public static readonly ProfilerCounter<double> RemoteToHostTimeSmallestOffset = new(ProfilerCategory.Network,
        "Remote To Host Time Offset at lowest point of offset cycle", ProfilerMarkerDataUnit.Count);


    public long lastBytesIn = 0;
    public long lastBytesOut = 0;
    public long butInLastDeltaIn = 0;
    public long butInLastDeltaOut = 0;
    
    public int trafficDataUpdateFrameInterval = 0;
    public int frameCounter = 0;

    public bool DumpPhotonData;
    public bool AnalyseSerializedComponents;

    /// <summary>
    /// The table is static, so every instance shares it. Awake leaves an existing table in place.
    /// </summary>
    public static Dictionary<string, ProfilerCounter<int>> BandwidthCounters;


    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    public void Awake()
    {
        BandwidthCounters ??= new Dictionary<string, ProfilerCounter<int>>();
    }

    public static void SubmitIntData(string key, int value)
    {
        // An unknown key with value 0 is dropped without creating a counter, so a counter appears
        // only once its key first reports a nonzero value. Known keys sample every value, zero
        // included.
        if (!BandwidthCounters.TryGetValue(key, out ProfilerCounter<int> profilerCounter))
        {
            if (value == 0)
                return;
            
            profilerCounter = BandwidthCounters[key] = new ProfilerCounter<int>(ProfilerCategory.Network, key, ProfilerMarkerDataUnit.Count);
            profilerCounter.Sample(value);
        }
        else
        {
            profilerCounter.Sample(value);
        }
    }
    
    public void FixedUpdate()
    {
        // Counts fixed ticks and resets to 0 once trafficDataUpdateFrameInterval is reached. For
        // example, with an interval of 3 the counter goes 1, 2, then reaches 3 and returns to 0.
        frameCounter++;
        if (frameCounter < trafficDataUpdateFrameInterval)
        {
            return;
        }

        frameCounter = 0;
    }

    public void PrintNetworkData()
    {
        var photonPeer = PhotonNetwork.NetworkingClient.LoadBalancingPeer;
        Debug.Log("Bytes In: " + photonPeer.TrafficStatsIncoming.TotalPacketBytes);

        if (DumpPhotonData)
        {
            StringBuilder sb = new();
            // Random.Next(1, 10000) puts a number from 1 to 9999 in the file name. FileMode.Create
            // overwrites any file that already has that name.
            string path = Application.persistentDataPath + "/Photon Profile Data " + + new Random().Next(1, 10000) + ".byte";
            FileStream file = new(path, FileMode.Create);
            StreamWriter writer = new(file);
            writer.Write(sb.ToString());
            writer.Close();
            file.Close();
        }
    }

    public void OnApplicationQuit()
    {
    }
}
