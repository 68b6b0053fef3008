/*
 * Drives a charged ray's visuals from the RayProjectile on the same object. Awake hides the beam
 * and dissolve objects and subscribes to the projectile's start, tick and stop events.
 * StartRayEffect shows the beams, each tick (OnRayShoot) sets the beam length and width and places
 * the hit marker, and the stop event runs OnDestroy, which unsubscribes and kills both tweens.
 * RayActivationChange swaps the nozzle, charge-up and dissolve effects and grows or collapses the
 * impact glow ball, while Update scales that ball every frame by its distance from the hit marker.
 * All per-beam work loops over every entry in rayEffects.
 */
using System;
using UnityEngine;
using UnityEngine.VFX;
using DG.Tweening;
using Gameplay.CompositeWeapons;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.Serialization;

[RequireComponent(typeof(RayProjectile))]
public class ChargeRayProjectileStretchVisualiser : MonoBehaviour
{
    /// <summary>
    /// Property names on the beam visual effect graphs; they must match the names exposed by those
    /// graphs.
    /// </summary>
    public const string VFX_DISTANCE = "Distance";
    public const string VFX_SIZE = "Size";
    public const string VFX_LIFETIME = "Lifetime";

    public UnityEvent onRayStarted;
    public UnityEvent onRayTick;
    public UnityEvent onRayStopped;

    /// <summary>
    /// Effects for a single beam; every handler applies the same change to each entry in
    /// rayEffects.
    /// </summary>
    [Serializable]
    public class RayEffect
    {
        public ParticleSystem ChargeUpEffect;
        
        public VisualEffect BeamEffect;
        
        /// <summary>
        /// FormerlySerializedAs lets assets that store this field under the name BeamDeathEffect
        /// still load into it.
        /// </summary>
        [FormerlySerializedAs("BeamDeathEffect")]
        public ParticleSystem BeamDissolveEffect;
        
        public ParticleSystem NozzleEffect;
        public Light NozzleLight;
    }

    [SerializeField] public RayEffect[] rayEffects;
    /// <summary>
    /// Beam width used when the ray misses, and the width the shrink tween starts easing down from.
    /// </summary>
    [SerializeField] public float beamMaxSize;
    
    [Space(10)]
    [SerializeField] public float glowBallMinDistance;
    [SerializeField] public Transform hitPointTransform;
    /// <summary>
    /// Maps hit distance to a multiplier on the hit marker's scale; a miss samples it at 200.
    /// </summary>
    [SerializeField] public AnimationCurve hitDistanceScale;
    [SerializeField] public ParticleSystem hitPointEffect;

    [SerializeField] public Transform impactGlowBall;
    [SerializeField] public float impactGlowDuration;
    [SerializeField] public Ease impactEase;

    /// <summary>
    /// When false, ShrinkRayEffect returns at once and the beam keeps its width.
    /// </summary>
    [SerializeField] public bool useShrinkOvertime;
    [SerializeField] public float shrinkDuration;
    public RayProjectile _projectile;

    /// <summary>
    /// _shrinkTween drives _vfxShrinkTime; _impactGlowTween holds only the glow ball's scale tween,
    /// not its move tween. Each is killed before it is replaced.
    /// </summary>
    public Tweener _shrinkTween, _impactGlowTween;

    public Vector3 _defaultHitImpactScale = Vector3.one;
    public Vector3 _defaultHitGlowScale = Vector3.one;

    /// <summary>
    /// Shrink progress from 0 to 1. The tween reads it as its start value, so a shrink restarted
    /// partway continues from the current progress; completion sets it back to 0.
    /// </summary>
    public float _vfxShrinkTime;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        // RequireComponent guarantees that a RayProjectile is on this object.
        _projectile = GetComponent<RayProjectile>();

        foreach (RayEffect rayEffect in rayEffects)
        {
            rayEffect.BeamEffect.gameObject.SetActive(false);
            rayEffect.BeamDissolveEffect.gameObject.SetActive(false);
        }

        hitPointEffect.Stop();
        _projectile.onRayStarted.AddListener(StartRayEffect);
        _projectile.onRayTick.AddListener(OnRayShoot);
        // The stop event is routed to OnDestroy, so stopping the ray both unhooks these listeners
        // and kills the tweens, and later ticks no longer reach this component.
        _projectile.onRayStopped.AddListener(OnDestroy);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        _projectile.onRayStarted.RemoveListener(StartRayEffect);
        _projectile.onRayTick.RemoveListener(OnRayShoot);
        _projectile.onRayStopped.RemoveListener(OnDestroy);

        _shrinkTween.Kill();
        _impactGlowTween.Kill();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnRayShoot(float distance, bool isHittingTarget)
    {
        foreach (RayEffect rayEffect in rayEffects)
        {
            rayEffect.BeamEffect.gameObject.SetActive(true);
            // A hit uses Mathf.Lerp(0.8, 1, 0.1) = 0.82 as the width; a miss uses beamMaxSize.
            float beamSize = isHittingTarget ? Mathf.Lerp(0.8f, 1f, 0.1f) : beamMaxSize;
            // On a miss the beam length is fixed at 200, whatever distance is passed.
            rayEffect.BeamEffect.SetFloat(VFX_DISTANCE, isHittingTarget ? distance : 200);
            rayEffect.BeamEffect.SetFloat(VFX_SIZE, beamSize);
        }

        // The marker goes to the last hit point. On a miss it goes to the ray's full-length end
        // point: spawnPosition plus raycastLength along the spawn transform's forward, or along
        // the projectile's own forward when no spawn transform is set. The point is converted into
        // the parent's space because localPosition is assigned.
        hitPointTransform.localPosition = hitPointTransform.parent.InverseTransformPoint(isHittingTarget ? _projectile.LastHitPoint : _projectile.spawnPosition + _projectile.raycastLength * (_projectile.spawnTransform ? _projectile.spawnTransform.forward : _projectile.transform.forward));
        hitPointTransform.localScale = _defaultHitImpactScale * hitDistanceScale.Evaluate(isHittingTarget ? distance : 200);
        // Play and Stop are called only when the state changes, so a held hit does not restart the
        // particles on every tick.
        if (isHittingTarget && !hitPointEffect.isPlaying)
        {
            hitPointEffect.Play();
        } else if (!isHittingTarget && hitPointEffect.isPlaying)
        {
            hitPointEffect.Stop();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShrinkRayEffect(float distance)
    {
        if (!useShrinkOvertime)
        {
            return;
        }

        _shrinkTween.Kill();
        // The distance captured at the call is applied on every update. Example: with beamMaxSize
        // 2, when _vfxShrinkTime is 0.5 the width is Lerp(2, 0.8, 0.5) = 1.4.
        _shrinkTween = DOTween.To(() => _vfxShrinkTime, x => _vfxShrinkTime = x, 1f, shrinkDuration).SetEase(Ease.InOutSine).OnUpdate(() =>
        {
            float beamSize = Mathf.Lerp(beamMaxSize, 0.8f, _vfxShrinkTime);
            foreach (RayEffect rayEffect in rayEffects)
            {
                rayEffect.BeamEffect.SetFloat(VFX_DISTANCE, distance);
                rayEffect.BeamEffect.SetFloat(VFX_SIZE, beamSize);
            }
            
        }).OnComplete(()=> _vfxShrinkTime = 0f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // The hit marker is shown only while the glow ball is active.
        hitPointTransform.gameObject.SetActive(impactGlowBall.gameObject.activeSelf);
        float distance = Vector3.Distance(hitPointTransform.position, impactGlowBall.position);
        // Example with glowBallMinDistance 1: a distance of 1 or less gives 0, 1.5 gives 0.5, and
        // 2 or more gives 1.
        float percentBasedOnDistance = Mathf.Clamp01((distance - glowBallMinDistance) / glowBallMinDistance);
        // Normalized times magnitude is the vector itself, so full size is a third of
        // _defaultHitImpactScale, e.g. (1/3, 1/3, 1/3) for the default Vector3.one.
        impactGlowBall.transform.localScale = Vector3.Lerp(Vector3.zero, _defaultHitImpactScale.normalized * _defaultHitImpactScale.magnitude / 3, percentBasedOnDistance);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RayActivationChange(bool isActive)
    {
        foreach (RayEffect rayEffect in rayEffects)
        {
            if (isActive)
            {
                rayEffect.NozzleEffect.Play();
                rayEffect.ChargeUpEffect.Stop();
                rayEffect.BeamDissolveEffect.Stop();
                rayEffect.NozzleLight.enabled = true;
            }
            else
            {
                rayEffect.NozzleEffect.Stop();
                rayEffect.ChargeUpEffect.Play();
                rayEffect.BeamDissolveEffect.Play();
                rayEffect.NozzleLight.enabled = false;
            }
        }
        
        // On deactivation the dissolve objects are switched on before Play, because Awake left
        // them inactive.
        if (!isActive)
        {
            foreach (RayEffect rayEffect in rayEffects)
            {
                rayEffect.BeamDissolveEffect.gameObject.SetActive(true);
                rayEffect.BeamDissolveEffect.Play();
            }
        }

        if (!isActive)
        {
            _impactGlowTween.Kill();
            // The ball moves to the hit marker and shrinks to zero over impactGlowDuration. It is
            // deactivated when the scale tween completes.
            impactGlowBall.DOMove(hitPointTransform.position, impactGlowDuration).SetEase(impactEase);
            _impactGlowTween = impactGlowBall.DOScale(Vector3.zero, impactGlowDuration).SetEase(impactEase).OnComplete(() =>
            {
                impactGlowBall.gameObject.SetActive(false);
            });
            return;
        }
        
        // On activation the ball restarts at zero scale on the hit marker, and Update grows it as
        // the marker moves away.
        impactGlowBall.gameObject.SetActive(true);

        _impactGlowTween.Kill();
        
        impactGlowBall.transform.localScale = Vector3.zero;

        impactGlowBall.transform.position = hitPointTransform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TestFireRayHit()
    {
        // Test helpers: a hit at distance 10 and a miss at 100, each followed by a shrink at that
        // same distance.
        OnRayShoot(10, true);
        ShrinkRayEffect(10);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TestFireRayMiss()
    {
        OnRayShoot(100, false);
        ShrinkRayEffect(100);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartRayEffect()
    {
        // Every beam is switched on with its Lifetime property set to a very large value;
        // OnRayShoot supplies width and length later.
        foreach (RayEffect rayEffect in rayEffects)
        {
            rayEffect.BeamEffect.gameObject.SetActive(true);

            rayEffect.BeamEffect.SetFloat(VFX_LIFETIME, 10000000);
        }
    }
}
