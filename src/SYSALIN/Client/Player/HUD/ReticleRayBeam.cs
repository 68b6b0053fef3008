/*
 * Animates two reticle circles for a ray weapon. When firing starts, the outer circle snaps in
 * around the inner one; when it stops, the inner circle hides and the outer one eases out to 64
 * units. OnEnable binds to the controller's alphaStreamGun as a RayProjectile, and OnDisable
 * unbinds and clears _isFiring.
 */
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
  public class ReticleRayBeam : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;
    [SerializeField] public WeaponControlFeederRenderer feederRenderer;
    [SerializeField] public RectTransform innerCircle;
    [SerializeField] public RectTransform outerCircle;

    // Refs
    public RayProjectile _beam;

    // State
    public bool _isFiring;
    public Vector2 _minSize;

    //-------------
    // Unity Funcs
    //-------------

    public void Awake()
    {
      // Resting size of the outer circle, 64 by 64.
      _minSize = new Vector2(64.0f, 64.0f);
    }

    public void OnEnable()
    {
      // Without a controller nothing binds, and OnDisable then returns early. The hard cast below
      // throws InvalidCastException if the weapon is not a RayProjectile.
      if (controller == null)
      {
        return;
      }

      // Subscribe to events of the beam
      _beam = ((RayProjectile) controller.GetControlledCompositeWeapons().alphaStreamGun);
      _beam.OnFireStarted += OnFireStarted;
      _beam.OnFireStopped += OnFireStopped;
    }

    public void OnDisable()
    {
      if (_beam == null)
      {
        return;
      }

      _isFiring = false;

      _beam.OnFireStarted -= OnFireStarted;
      _beam.OnFireStopped -= OnFireStopped;

      // Cleared so a repeat OnDisable returns early.
      _beam = null;
    }

    /// <summary>
    /// The outer circle grows from its current width to 64 over 0.2 seconds and is kept square.
    /// </summary>
    public void OnFireStopped()
    {
      // Lose circle
      innerCircle.gameObject.SetActive(false);

      // Expand the circle
      LeanTween.value(outerCircle.gameObject, outerCircle.sizeDelta.x, _minSize.x, 0.2f)
               .setOnUpdate((float val) => {
        outerCircle.sizeDelta = new Vector2(val, val);
      });
    }

    /// <summary>
    /// With an inner width of 48, the outer circle shrinks from 80 to 48 over 0.2 seconds.
    /// </summary>
    public void OnFireStarted()
    {
      // Pop-up circle
      innerCircle.gameObject.SetActive(true);

      // Contrict the circle
      LeanTween.value(outerCircle.gameObject, innerCircle.sizeDelta.x + 32, innerCircle.sizeDelta.x, 0.2f)
               .setOnUpdate((float val) => {
        outerCircle.sizeDelta = new Vector2(val, val);
      });
    }

    /// <summary>
    /// Clears _isFiring once the beam reports that it is not firing.
    /// </summary>
    public void Update()
    {
      // Ugh, sometimes the player could deselect the weapon without the UI dealing with this...
      if (_beam != null
       && _beam.IsFiring == false
       && _isFiring     == true)
      {
        _isFiring = false;
      }
    }
  }
}
