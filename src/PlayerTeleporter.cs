/*
 * Holds the links a player teleporter needs: its paired teleporter, an exit point, the apv object
 * and the ConnectedObject that IConnectedSimulationObject requires.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Network;
using UnityEngine.Serialization;
using Gameplay.Carryables;
using Gameplay.Defects;
using Gameplay.Ship;
using Gameplay.SpacePlatforms;
using Photon.Pun;
using PlayFab;
using UnityEngine;
using System.Runtime.CompilerServices;

public class PlayerTeleporter : MonoBehaviour, IConnectedSimulationObject
{
    [FormerlySerializedAs("connectedTeleporter")] public PlayerTeleporter ConnectedTeleporter;
    [FormerlySerializedAs("exitPoint")] public Transform ExitPoint;
    public GameObject apv;

    /// <summary>
    /// field: SerializeField makes Unity serialize the auto-property's backing field, so
    /// ConnectedObject can be set in the Inspector.
    /// </summary>
    [field: SerializeField]
    public GameObject ConnectedObject { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
}
