using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

/// <summary>
/// The game's view of its Photon connection: whether the client is connected, the regions it can
/// reach and the best one found.
/// </summary>
public static partial class PNetwork
{
    /// <summary>
    /// How long CheckDelayedValidation waits for a connection before it gives up.
    /// </summary>
    public const float ValidationTimeoutSeconds = 5f;

    public static bool ClientConnected => PhotonNetwork.IsConnected;

    /// <summary>
    /// The regions the client may connect to; empty before the region list arrives.
    /// </summary>
    public static List<Region> AvailableRegions =>
        PhotonNetwork.NetworkingClient?.RegionHandler?.EnabledRegions ?? new List<Region>();

    /// <summary>
    /// The region codes of AvailableRegions, in the same order.
    /// </summary>
    public static List<string> AvailableRegionsList => AvailableRegions.Select(region => region.Code).ToList();

    /// <summary>
    /// The summary of the last region ping (it names the best region), or empty.
    /// </summary>
    public static string BestRegionSummary => PhotonNetwork.BestRegionSummaryInPreferences ?? string.Empty;

    public static void Disconnect()
    {
        if (PhotonNetwork.IsConnected)
            PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Waits until the client is connected or ValidationTimeoutSeconds have passed, then reports
    /// whether it is connected.
    /// </summary>
    public static IEnumerator CheckDelayedValidation(Action<bool> onValidated)
    {
        float waited = 0f;
        while (!ClientConnected && waited < ValidationTimeoutSeconds)
        {
            yield return null;
            waited += Time.unscaledDeltaTime;
        }

        onValidated?.Invoke(ClientConnected);
    }
}
