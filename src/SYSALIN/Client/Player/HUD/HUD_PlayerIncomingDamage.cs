/*
 * Shows first-person damage feedback for the local player's HUD: on-screen gizmos, material fades
 * and a post-processing damage strength. OnDamageTaken, driven by a static health event, raises a
 * shared intensity and routes the hit by damage type to a coroutine or to the effects controller.
 * Update feeds that intensity to post-processing and lets it decay to zero, while running
 * coroutines scale gizmo alpha by it as it falls. Each effect kind keeps one coroutine handle, so
 * a new hit of that kind restarts its effect rather than stacking.
 */
using System.Collections;
using System.Collections.Generic;
using BufferedEvents.Impacts;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using Gameplay.Damage;
using Presentation.PlayerDamageEffects;
using UnityEngine;
using UnityEngine.UI;
using VFX;

namespace SYSALIN.Client.Player.HUD
{
    public partial class HUD_PlayerIncomingDamage : AbstractHUDGizmo
    {
        /// <summary>
        /// Matched by reference in OnDamageTaken, so these must be the very assets the health event
        /// sends.
        /// </summary>
        [Header("DamageTypes feedback")]
        [SerializeField]   public DamageType _asphyxiationDamageType;
        [SerializeField]   public DamageType _physicalDamageType;
        [SerializeField]   public DamageType _fireDamageType;
        [SerializeField]   public DamageType _freezingDamageType;
        [SerializeField]   public DamageType _electrocutionDamageType;
        [SerializeField]   public DamageType _radioactivityDamageType;
        [SerializeField]   public DamageType _voidDamageType;

        /// <summary>
        /// Gizmo sets for physical hits; OnDamageTaken picks one by ImpactSize.
        /// </summary>
        [SerializeField]   public List<GameObject> minorPhysicalDamageEffects;
        [SerializeField]    public List<GameObject> mediumPhysicalDamageEffects;
        [SerializeField]    public List<GameObject> majorPhysicalDamageEffects;
        [SerializeField]   public List<GameObject> fireDamageEffects;
        [SerializeField]   public List<GameObject> freezingDamageEffects;
        [SerializeField]   public List<GameObject> electrocutionDamageEffects;
        [SerializeField]   public List<GameObject> healthDamageEffects;
        [SerializeField]   public List<GameObject> voidDamageEffects;
        
        /// <summary>
        /// Shared materials animated by the coroutines through the Stencil and Alpha property IDs.
        /// </summary>
        [SerializeField]   public Material freezingMaterial;
        [SerializeField]   public Material fireMaterial;
        [SerializeField]   public Material electrocutionMaterial;
        
        public CustomCharacterHealth _characterHealth; 
        public PlayerEffectsController _effectsController;
        public TemperatureObserver _temperatureObserver;
        
        public PlayerStatusPostEffects postprocessingVolume;


        /// <summary>
        /// Seconds, since each effect loop advances its timer by Time.deltaTime.
        /// </summary>
        public float DurationOfPhysical;
        public float DurationOfFire;
        public float DurationOfElectrocution;
        public float DurationOfFreezing;
        public float DurationOfVoid;

        /// <summary>
        /// Evaluated at elapsed seconds, then multiplied by the current damage intensity to give
        /// gizmo alpha.
        /// </summary>
        public AnimationCurve PhysicalFallOff;
        public AnimationCurve FireFallOff;
        public AnimationCurve ElectrocutionFallOff;
        public AnimationCurve FreezingFallOff;
        public AnimationCurve VoidFallOff;

        /// <summary>
        /// Handles of running effects, kept so the next hit of the same kind can stop the old one
        /// first.
        /// </summary>
        public Coroutine _physicalCoroutine;
        public Coroutine _fireCoroutine;
        public Coroutine _electrocutionCoroutine;
        public Coroutine _freezingCoroutine;
        public Coroutine _voidCoroutine;
        
        
        
        
        /// <summary>
        /// Reads the value currently on the shared material, as last written by PlayFrostEffect.
        /// </summary>
        public float freezingMaterialStencilAmount
        {
            get
            {
                return freezingMaterial.GetFloat(Stencil);
            }
        }

        public float fireMaterialStencilAmount
        {
            get
            {
                return fireMaterial.GetFloat(Stencil);
            }
        }


        /// <summary>
        /// Stencil animates from MAXIMUM down to MINIMUM during the fire and frost effects.
        /// </summary>
        public const float MAXIMUM_FREEZING_STENCIL = 0.8f;
        public const float MINIMUM_FREEZING_STENCIL = 0.55f;
        public const float MAXIMUM_FIRE_STENCIL = 0.8f;
        public const float MINIMUM_FIRE_STENCIL = 0.25f;
        //----Damage Effects
        public float maxHealth;
        /// <summary>
        /// Between 0 and 1: the last big hit as a share of max health, decaying over time.
        /// </summary>
        public float currentShownDamageIntensity;
        /// <summary>
        /// Units per second; set to half the peak, so any hit fades out in two seconds.
        /// </summary>
        public float shownDamageDiminishSpeed;
        public bool showDamageEffect;

        /// <summary>
        /// CustomCharacterHealth must exist in the scene by now, because its maxHealth is read at
        /// once.
        /// </summary>
        public override void OnEnable()
        {
            base.OnEnable();
            // Subscribes to a static event, so OnDisable must remove it or a disabled HUD would
            // still react.
            CustomCharacterHealth.actionBroadcasterOnDamageTaken += OnDamageTaken;
            
            _characterHealth = FindObjectOfType<CustomCharacterHealth>(); 
            _effectsController = FindObjectOfType<PlayerEffectsController>();
            _temperatureObserver = FindObjectOfType<TemperatureObserver>();

            postprocessingVolume = FindObjectOfType<PlayerStatusPostEffects>();
            
            maxHealth = _characterHealth.maxHealth;

        }

        public void Update()
        {
            // With a FirstPersonPlayer the cached references stay; otherwise all four are looked
            // up again every frame.
            switch (player.GetCOM<BaseHumanoid>())
            {
                case FirstPersonPlayer _:
                    break;
                default:
                {
                    _characterHealth = FindObjectOfType<CustomCharacterHealth>();
                    _effectsController = FindObjectOfType<PlayerEffectsController>();
                    _temperatureObserver = FindObjectOfType<TemperatureObserver>();
                    postprocessingVolume = FindObjectOfType<PlayerStatusPostEffects>();
                    break;
                }
            }

            // Post-processing gets the intensity before this frame's decay is applied.
            if(showDamageEffect) ApplyDamagedEffect();
            UpdateDamageEffect();
        }
        
        public void OnDamageTaken(DamageType damageType, ImpactSize vfxSize)
        {
            // Example: a 25 point loss with maxHealth 100 gives 0.25; clamping keeps hits above
            // max health at 1.
            var newDamageIntensity = UnityEngine.Mathf.Clamp01(_characterHealth._lastHealthChange / maxHealth);

            // A weaker hit while a stronger one is still fading leaves intensity and speed as they
            // were.
            if (newDamageIntensity > currentShownDamageIntensity)
            {
                currentShownDamageIntensity = newDamageIntensity;
                // With 0.25 the speed is 0.125 per second, so 0.25 takes exactly two seconds to
                // reach zero.
                shownDamageDiminishSpeed = newDamageIntensity / 2f;

                showDamageEffect = currentShownDamageIntensity > 0;
            }
            
            // Damage types not listed here only change the intensity and show no type-specific
            // effect.
            switch (damageType)
            {
                case var dt when ReferenceEquals(dt, _asphyxiationDamageType):
                {
                    AsphyxiationDamageEffects();
                    break;
                }
                
                case var dt when ReferenceEquals(dt, _physicalDamageType):
                {
                    PhysicalDamageEffects(vfxSize);
                    break;
                }
                case var dt when ReferenceEquals(dt, _fireDamageType):
                {
                    FireDamageEffects();
                    break;
                }
                case var dt when ReferenceEquals(dt, _freezingDamageType):
                {
                    FreezingDamageEffects();
                    break;
                }
                case var dt when ReferenceEquals(dt, _electrocutionDamageType):
                {
                    ElectrocutionDamageEffects();
                    break;
                }
                case var dt when ReferenceEquals(dt, _radioactivityDamageType):
                {
                    RadioactivityDamageEffects();
                    break;
                }
                case var dt when ReferenceEquals(dt, _voidDamageType):
                {
                    VoidDamageEffects();
                    break;
                }
            }
        }

        public void AsphyxiationDamageEffects()
        {
            // Asphyxiation has no HUD coroutine; the effects controller handles it.
            _effectsController.IsAsphyxiating();
        }
        
        public void PhysicalDamageEffects(ImpactSize vfxSize)
        {
            // ImpactSize values other than Small, Medium and Large start no gizmo effect.
            switch (vfxSize)
            {
                case ImpactSize.Small:
                {
                    StopPhysicalCoroutine();
                    _physicalCoroutine = StartCoroutine(ApplyAnimationOnGizmos(minorPhysicalDamageEffects, DurationOfPhysical, PhysicalFallOff));
                    break;
                }
                case ImpactSize.Medium:
                {
                    StopPhysicalCoroutine();
                    _physicalCoroutine = StartCoroutine(ApplyAnimationOnGizmos(mediumPhysicalDamageEffects, DurationOfPhysical, PhysicalFallOff));
                    break;
                }
                case ImpactSize.Large:
                {
                    StopPhysicalCoroutine();
                    _physicalCoroutine = StartCoroutine(ApplyAnimationOnGizmos(majorPhysicalDamageEffects, DurationOfPhysical, PhysicalFallOff));
                    break;
                }
            }


        }

        private void StopPhysicalCoroutine()
        {
            // Stopping a coroutine skips its own cleanup, so all three physical lists are hidden
            // here before a new set shows.
            if (_physicalCoroutine == null) return;
            StopCoroutine(_physicalCoroutine);
            _physicalCoroutine = null;
            foreach (GameObject g in minorPhysicalDamageEffects) g.SetActive(false);
            foreach (GameObject g in mediumPhysicalDamageEffects) g.SetActive(false);
            foreach (GameObject g in majorPhysicalDamageEffects) g.SetActive(false);
        }
        
        
        public void FireDamageEffects()
        {
            // The new run starts again from the maximum stencil and full alpha, whatever the old
            // run left.
            if(_fireCoroutine != null) StopCoroutine(_fireCoroutine);
            _fireCoroutine = StartCoroutine(PlayFireEffect());
        }
        
        public void FreezingDamageEffects()
        {
            if(_freezingCoroutine != null) StopCoroutine(_freezingCoroutine);
            _freezingCoroutine = StartCoroutine(PlayFrostEffect());
        }
        
        
        public void ElectrocutionDamageEffects()
        {
            if (_electrocutionCoroutine != null) StopCoroutine(_electrocutionCoroutine);
            _electrocutionCoroutine = StartCoroutine(PlayElectrocutionEffect());
        }

        public void RadioactivityDamageEffects()
        {
            _effectsController.IsIrradiated();
        }

        public void VoidDamageEffects()
        {
            if(_voidCoroutine != null) StopCoroutine(_voidCoroutine);
            // Void uses its own duration with the physical fall-off curve.
            _voidCoroutine = StartCoroutine(ApplyAnimationOnGizmos(voidDamageEffects, DurationOfVoid, PhysicalFallOff));
        }

        public void ApplyDamagedEffect()
        {
            // Does nothing when no PlayerStatusPostEffects was found.
            postprocessingVolume?.ApplyDamageEffect(currentShownDamageIntensity);
        }

        public void UpdateDamageEffect()
        {
            // MoveTowards never overshoots, so intensity lands on exactly 0 and the equality check
            // below can match.
            currentShownDamageIntensity = Mathf.MoveTowards(currentShownDamageIntensity, 0,
                Time.deltaTime * shownDamageDiminishSpeed);

            if (currentShownDamageIntensity == 0)
            {
                showDamageEffect = false;
            }
        }
        
        
        public override void OnDisable()
        {
            base.OnDisable();
            // Paired with the subscription in OnEnable.
            CustomCharacterHealth.actionBroadcasterOnDamageTaken -= OnDamageTaken;
        }
        
        public IEnumerator ApplyAnimationOnGizmo(GameObject gizmosGameObject, float duration, AnimationCurve curve)
        {
            // Single-object variant: fades through a CanvasGroup instead of an Image colour.
            gizmosGameObject.SetActive(true);
            
            
            for (float i = 0; i < duration; i += Time.deltaTime)
            { 
                CanvasGroup gizmoGroup;
                
                // Adds a CanvasGroup on first use, so the object gains that component permanently.
                if (!gizmosGameObject.TryGetComponent<CanvasGroup>(out gizmoGroup))
                {
                    gizmoGroup = gizmosGameObject.AddComponent<CanvasGroup>();
                }
                
                gizmoGroup.alpha = curve.Evaluate(i) * currentShownDamageIntensity;
                yield return null;
            }
            
            gizmosGameObject.SetActive(false);
        }

        /// <summary>
        /// Each pass over the list updates every gizmo and then waits one frame, so the fade runs
        /// for duration regardless of how many gizmos the list holds.
        /// </summary>
        public IEnumerator ApplyAnimationOnGizmos(List<GameObject> gizmosGameObjects, float duration, AnimationCurve curve)
        {
            foreach (GameObject gizmosGameObject in gizmosGameObjects)
            {
                gizmosGameObject.SetActive(true);
            }
            
            for (float i = 0; i < duration; i += Time.deltaTime)
            { 
                foreach (GameObject gizmosGameObject in gizmosGameObjects)
                {
                    // Objects without an Image are still shown and hidden but never faded.
                    if (gizmosGameObject.TryGetComponent<Image>(out Image image))
                    {
                        image.color = image.color.WithA(curve.Evaluate(i) * currentShownDamageIntensity);
                    }
                }
                
                yield return null;
            }
            
            // Reached only when the loop runs out; a stopped coroutine leaves these active.
            foreach (GameObject gizmosGameObject in gizmosGameObjects)
            {
                gizmosGameObject.SetActive(false);
            }
        }

        public IEnumerator PlayFrostEffect()
        {
            for (float i = 0; i < DurationOfFreezing; i += Time.deltaTime)
            {
                // Mathf.Lerp clamps t, so after one second stencil rests at MINIMUM and alpha at 0
                // for the rest of DurationOfFreezing.
                freezingMaterial.SetFloat(Stencil, Mathf.Lerp(MAXIMUM_FREEZING_STENCIL, MINIMUM_FREEZING_STENCIL, i));

                freezingMaterial.SetFloat(Alpha, Mathf.Lerp(1, 0, i));

                yield return null;
            }
        }

        public IEnumerator PlayFireEffect()
        {
            for (float i = 0; i < DurationOfFire; i += Time.deltaTime)
            {
                // As with frost, values settle at MINIMUM_FIRE_STENCIL and 0 alpha once a second
                // has passed.
                fireMaterial.SetFloat(Stencil, Mathf.Lerp(MAXIMUM_FIRE_STENCIL, MINIMUM_FIRE_STENCIL, i));

                fireMaterial.SetFloat(Alpha, Mathf.Lerp(1, 0, i));

                yield return null;
            }
        }

        
        public IEnumerator PlayElectrocutionEffect()
        {
            for (float i = 0; i < DurationOfElectrocution; i += Time.deltaTime)
            {
                // Without an electrocution material the loop still runs for its full duration but
                // changes nothing.
                if (electrocutionMaterial != null)
                {
                    electrocutionMaterial.SetFloat(Stencil, Mathf.Lerp(MAXIMUM_FREEZING_STENCIL, MINIMUM_FREEZING_STENCIL, i));

                    electrocutionMaterial.SetFloat(Alpha, Mathf.Lerp(10, 0, i));
                }

                yield return null;
            }
        }

        
        
        /// <summary>
        /// Property IDs cached once so per-frame GetFloat and SetFloat calls avoid string lookups.
        /// </summary>
        public static readonly int Stencil = Shader.PropertyToID("Vector1_943C07CE");

        public static readonly int Alpha = Shader.PropertyToID("_Alpha");
    }
}
