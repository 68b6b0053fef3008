using System.Collections.Generic;

using ExitGames.Client.Photon;


using Photon.Pun;
using Photon.Realtime;

using UnityEngine;

using Utilities;

using Random = UnityEngine.Random;
using UnityObject = UnityEngine.Object;

/// <summary>
/// An object that potentially may depend on photon network synchronized values to progress animations or other.
/// This will ensure that no 2 objects replicate any behaviors exactly based on things such as animations by offsetting them with a random value.
/// </summary>
public class NetworkSyncedNormalizedValueOffsetRandomizer : MonoBehaviour
{
  /// <summary>
  /// Only the master client rolls the offsets, so every client receives the same values instead of
  /// rolling its own.
  /// </summary>
  public PhotonView PhotonView;
  public List<NetworkSyncedNormalizedValueProvider> NetworkSyncedValuesOffsetsToRandomize;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Awake()
  {
    if (!PhotonNetwork.IsMasterClient) return;
    foreach (var nsvp in NetworkSyncedValuesOffsetsToRandomize)
    {
      // Each provider gets an offset in the range 0 to 1, sent through the synchronizer as a
      // synchronized value.
      NetworkSynchronizer.Instance.SendNetworkValueUpdate(PhotonView, nsvp.NetworkValueKey, Random.value, synchronized: true);
    }
  }
}
