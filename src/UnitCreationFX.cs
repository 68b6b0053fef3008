/*
 * Draws a two-point line from this object to an end position; PlayEffect enables the renderer and
 * stores the target, and StopEffect disables it.
 */
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using Gameplay.SectorGameplay;
using Opsive.Shared.Events;
using Sirenix.OdinInspector;
using UnityEngine;


public class UnitCreationFx : MonoBehaviour
{
  public LineRenderer LineRenderer;
  [HideInInspector]
  public bool EffectEnabled;
  public OrbitObject fxSource;
  public Vector3 fxEnd;

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void PlayEffect(OrbitObject originTransform, Vector3 endingPos)
  {
    LineRenderer.enabled = true;
    this.fxSource = originTransform;
    this.fxEnd = endingPos;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void StopEffect()
  {
    LineRenderer.enabled = false;
    this.fxSource = null;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Update()
  {
    // Both points are rewritten every frame, even while the renderer is disabled, and point 1
    // keeps the last fxEnd after a stop.
    LineRenderer.SetPosition(0, transform.position);
    LineRenderer.SetPosition(1, fxEnd);
  }
}
