/*
 * Turns each charge gizmo around its z axis on every physics step to show the facing weapon's
 * charge. The angle is lerped between StartRotation and EndRotation by the feeder's chargeupDelta,
 * and snaps to EndRotation while the weapon is overheated. Nothing changes while no weapon is
 * faced.
 */
using System;
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
  public class ReticleChargeUp : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;
    [SerializeField] public WeaponControlFeederRenderer feederRenderer;

    [Header("Gizmos")]
    [SerializeField] public GizmoPosition[] chargeGizmos;

    // Cache
    public float _lastChargeAmount;

    [Serializable]
    public class GizmoPosition
    {
      /// <summary>
      /// Only the z Euler angle, in degrees, is driven; x and y are kept.
      /// </summary>
      public Transform Transform;

      public float StartRotation;
      public float EndRotation;
    }

    public void FixedUpdate()
    {
      // Cache
      CompositeWeapon weapon = controller.GetFacingCompositeWeapon();
      
      if (weapon == null)
      {
        return;
      }

      for (int i = 0; i < chargeGizmos.Length; i++)
      {
        GizmoPosition gizmo     = chargeGizmos[i];

        if (weapon.IsOverheated() == true)
        {
          gizmo.Transform.localEulerAngles = new (gizmo.Transform.localEulerAngles.x,
                                                      gizmo.Transform.localEulerAngles.y,
                                                      gizmo.EndRotation);
          continue;
        }

        // Mathf.Lerp clamps its t. With start 0 and end 90, a delta of 0.5 gives 45, and any delta
        // above 1 stays at 90.
        gizmo.Transform.localEulerAngles = new (gizmo.Transform.localEulerAngles.x,
                                                gizmo.Transform.localEulerAngles.y,
                                                Mathf.Lerp(gizmo.StartRotation,
                                                          gizmo.EndRotation,
                                                          feederRenderer.GetTriggerInfo().chargeupDelta));
      }
    }
  }
}
