/*
 * Draws a straight ray by stretching visualiserTransform along its local Z to the hit distance on
 * each tick of the assigned RayProjectile. It switches the nozzle effect and light on at start and
 * off at stop, and keeps the hit effect at the projectile's last hit point. Awake hides the ray
 * and subscribes; the stop event also stops the hit effect.
 */
using UnityEngine;
using UnityEngine.VFX;
using DG.Tweening;
using Gameplay.CompositeWeapons;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

[RequireComponent(typeof(RayProjectile))]
public class RayProjectileStretchVisualiser : MonoBehaviour
{
    public UnityEvent onRayStarted;
    public UnityEvent onRayTick;
    public UnityEvent onRayStopped;

    [SerializeField] public RayProjectile projectile;

    [SerializeField] public Transform visualiserTransform;
    [SerializeField] public ParticleSystem hitPointEffect;
    [SerializeField] public Transform hitPointTransform;
    [SerializeField] public ParticleSystem nozzleEffect;
    [SerializeField] public Light nozzleLight;

    public bool _isActive;

    public float _defaultScale, 
        _timer, 
        _scale,
        _distance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        visualiserTransform.gameObject.SetActive(false);
        hitPointEffect.Stop();
        projectile.onRayStarted.AddListener(() => RayActivationChange(true));
        projectile.onRayTick.AddListener(OnRayShoot);
        projectile.onRayStopped.AddListener(() => { hitPointEffect.Stop(); RayActivationChange(false); });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // Runs every frame, so the marker follows LastHitPoint between ticks.
        hitPointTransform.position = projectile.LastHitPoint;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        projectile.onRayTick.RemoveListener(OnRayShoot);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnRayShoot(float distance, bool isHittingTarget)
    {
        visualiserTransform.gameObject.SetActive(true);
        if (isHittingTarget)
        {
            // The Z scale equals the distance, e.g. a hit at 12 units gives (1, 1, 12).
            visualiserTransform.transform.localScale = new Vector3(1f, 1f, distance);
            hitPointEffect.Play();
        }
        else
        {
            visualiserTransform.transform.localScale = new Vector3(1f, 1f, 1f);
            // A miss puts the marker at the ray's full-range end: spawnPosition plus raycastLength
            // along the spawn transform's forward, or along the projectile's own forward when none
            // is set.
            hitPointTransform.position = projectile.spawnPosition + projectile.raycastLength * (projectile.spawnTransform ? projectile.spawnTransform.forward : projectile.transform.forward);
            hitPointEffect.Stop();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RayActivationChange(bool isActive)
    {
        if (isActive)
        {
            nozzleEffect.Play();
            nozzleLight.enabled = true;
        }
        else
        {
            nozzleEffect.Stop();
            nozzleLight.enabled = false;
            // Hidden here; the next tick shows it again in OnRayShoot.
            visualiserTransform.gameObject.SetActive(false);
        }
    }
}
