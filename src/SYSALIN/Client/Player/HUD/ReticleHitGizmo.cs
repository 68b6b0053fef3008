/*
 * Colors the hit cursors and fires animator triggers for the local player's projectile hits.
 * OnEnable listens to the static onShipTargeted event, and each time it fires the handler attaches
 * to the local player's onProjectileHit. OnDisable removes both subscriptions. Each hit picks one
 * outcome in priority order.
 */
using UnityEngine;
using UnityEngine.UI;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
  public class ReticleHitGizmo : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;
    [SerializeField] public Animator hitReticleAnimator;

    [SerializeField] public Image[] hitCursors;

    [Header("Colors")]
    [SerializeField] public Color normalCursorColor;
    [SerializeField] public Color killCursorColor;
    [SerializeField] public Color critCursorColor;
    [SerializeField] public Color weakCursorColor;
    [SerializeField] public Color pierceCursorColor;

    // Cache
    public static readonly int Hit;
    public static readonly int Crit;
    public static readonly int Weak;
    public static readonly int Kill;
    public static readonly int Reset;

    //------------
    // Unity Funcs
    //------------

    static ReticleHitGizmo()
    {
      // The hashes are computed once in the static constructor, so SetTrigger receives ints.
      Reset = Animator.StringToHash("Reset");
      Hit = Animator.StringToHash("Hit");
      Crit = Animator.StringToHash("Crit");
      Kill = Animator.StringToHash("Kill");
      Weak = Animator.StringToHash("Weak");
    }

    public void OnEnable()
    {
      PlayerController.onShipTargeted += OnTargetDestroyed;
    }

    /// <summary>
    /// Runs on each onShipTargeted event. It returns when there is no local player.
    /// </summary>
    public void OnTargetDestroyed()
    {
      PlayerController playerController        = PlayerController.localInstance;

      if (playerController == null)
      {
        return;
      }
      // Removing before adding keeps a single subscription no matter how often ships are targeted.
      playerController.onProjectileHit         -= OnProjectileHit;
      playerController.onProjectileHit         += OnProjectileHit;
    }

    public void OnDisable()
    {
      PlayerController playerController = PlayerController.localInstance;
      // The static event is left even when no local player exists.
      PlayerController.onShipTargeted -= OnTargetDestroyed;

      if (playerController == null)
      {
        return;
      }

      playerController.onProjectileHit         -= OnProjectileHit;
    }

    public void OnProjectileHit(WeaponHitInfo hitInfo)
    {
      // Priority: kill, then weak, then crit, then a plain hit, so a critical kill shows the kill
      // color. Piercing hits only change the color and still fire Hit.
      if (hitInfo.result == WeaponHitInfo.RESULT.KILL)
      {
        // Recolor cursor
        RecolorCursorReticles(killCursorColor);
        hitReticleAnimator.SetTrigger(Kill);
      }
      else if (hitInfo.isLitheVulnerable == true)
      {
        RecolorCursorReticles(weakCursorColor);
        hitReticleAnimator.SetTrigger(Weak);
      }
      else if (hitInfo.isCritical == true)
      {
        RecolorCursorReticles(critCursorColor);
        hitReticleAnimator.SetTrigger(Crit);
      }
      else
      {
        if (hitInfo.distributionType == WeaponDistribution.TYPE.Piercing)
        {
          RecolorCursorReticles(pierceCursorColor);
        }
        else
        {
          RecolorCursorReticles(normalCursorColor);
        }

        hitReticleAnimator.SetTrigger(Hit);
      }
    }

    public void RecolorCursorReticles(Color newColor)
    {
      // Every cursor gets the same color.
      for (int i = 0; i < hitCursors.Length; i++)
      {
        hitCursors[i].color = newColor;
      }
    }
  }
}
