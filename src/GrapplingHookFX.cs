/*
 * Draws the grapple cord for a ChannelGrapplingHook. When the ability spawns a projectile, the
 * last spline is reset to the cord start point and every bend node is moved there. Each frame the
 * last node follows the projectile, and once hasSettled is set the first node and the glow
 * billboard follow the cord start point. Connection and release are handed to GrapplingHookConnect
 * and GrapplingHookRelease.
 */
using System;
using System.Linq;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Cinemachine;
using Opsive.Shared.Events;
using PhotonView = Photon.Pun.PhotonView;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;
using UnityEngine.Events;

[SelectionBase]
public partial class GrapplingHookFX : ClassAbilityFX<ChannelGrapplingHook>
{
  public class LineFx
  {
    public SYSALIN.Graphics.MeshBend MeshBend;
    public GameObject GlowBillboard;
  }

  [SerializeField]
  public Transform grappleCordStartPoint;

  [SerializeField]
  public SYSALIN.Graphics.MeshBend meshBendEntry;

  [SerializeField]
  public GameObject glowBillboardPrefab;

  public bool hasSettled;

  public UnityEvent OnGrapplingStart;

  public UnityEvent OnGrapplingStartLocalOnly;

  public GrapplingHookFX.LineFx lineFx;

  public void Awake() {}

  public void Update()
  {
    if (boundTo == null || boundTo.ActiveHeadProjectileInstance == null) return;

    // Any exception in the cord update is logged with its stack trace instead of propagating out
    // of Update.
    try
    {
      Vector3 transformPos = grappleCordStartPoint.transform.position;

      if (hasSettled)
      {
        lineFx.MeshBend.Nodes[0].position = transformPos;
        lineFx.GlowBillboard.transform.position = transformPos;
      }

      // The last node is the hook end of the cord. With a single node, it is also the start.
      lineFx.MeshBend.Nodes[lineFx.MeshBend.Nodes.Count - 1].position = boundTo.ActiveHeadProjectileInstance.transform.position;
    }
    catch (Exception e)
    {
      e.StackTrace.LogToConsole(level: CGLogLevel.Error);
    }
  }

  public override void SubscribeToAbility()
  {
    boundTo.OnGrapplingStart += OnGrapplingConnect;
    boundTo.OnProjectileSpawned += OnProjectileSpawned;
  }

  public override void UnsubscribeToAbility()
  {
    boundTo.OnGrapplingStart -= OnGrapplingConnect;
    boundTo.OnProjectileSpawned -= OnProjectileSpawned;
  }

  public void HandHasSettled()
  {
  }

  public void SetEffectStartPosition()
  {
    lineFx.MeshBend.Splines.Last().AddPointToStartOfSpline(grappleCordStartPoint.transform.position);
    lineFx.GlowBillboard.transform.position = grappleCordStartPoint.transform.position;
  }

  public void OnGrapplingConnect()
  {
    this.GrapplingHookConnect();
    OnGrapplingStart?.Invoke();
  }

  public void OnProjectileSpawned()
  {
    lineFx.MeshBend.Splines.LastOrDefault()
     ?.ClearSpline();
    lineFx.MeshBend.Splines.LastOrDefault()
     ?.AddPointToSpline(grappleCordStartPoint.transform.position);
    lineFx.MeshBend.Nodes.ForEach(x => x.position = grappleCordStartPoint.transform.position);
  }

  public override void ClassAbilityUsedEnd(ClassAbility classAbility)
  {
    try
    {
      // Release effects run only while a projectile still exists. An ArgumentException is logged
      // rather than thrown.
      if (BoundTo.ActiveHeadProjectileInstance != null)
      {
        StartCoroutine(ReturnCanvasToSimulatedProjectileDefaultLocalPosition());
        this.GrapplingHookRelease();
      }
    }
    catch (ArgumentException e)
    {
      e.StackTrace.LogToConsole();
    }
  }
}
