/*
 * Turns each buffered impact into a damage element drawn with UI Toolkit. ProcessImpact converts
 * the hit point to world space, drops hits on zero-health terrain and on friendly or self targets,
 * and builds a PoolableDamageVE from a DamageGizmoSettings bundle of this component's tuning
 * values. Update then drives every tracked element through ManualUpdate each frame. Awake must run
 * first, because it creates the element pool and the lists that both paths use.
 */
using System.Collections.Generic;
using SYSALIN;
using SYSALIN.Input;
using SYSALIN.Space;
using DG.Tweening;
using Gameplay.Damage;
using Opsive.UltimateCharacterController.Game;
using UnityEngine;
using UnityEngine.UIElements;

namespace BufferedEvents.Impacts
{
    public class UIImpactsProcessor : ImpactsProcessor
    {
        /// <summary>
        /// Five combination labels and one class name, passed unchanged to every
        /// DamageGizmoSettings.
        /// </summary>
        public const string AWFUL_COMBINATION = "awful";
        public const string POOR_COMBINATION = "poor";
        public const string AVERAGE_COMBINATION = "average";
        public const string GOOD_COMBINATION = "good";
        public const string GREAT_COMBINATION = "great";
        public const string DAMAGE_TYPE_CLASS = "impact-damage";

        #region Serialized Variables Region

        [SerializeField] public UIDocument _uiDocument;
        [Tooltip("The Visual Element to instantiate"), SerializeField] public VisualTreeAsset _damageGizmo;
        [Tooltip("Allowed time between impacts before the horizontal movement animation starts kicking in."), SerializeField] public float _shotsHorizontalMovementThreshold;
        [Tooltip("Allowed time between impacts before the horizontal movement animation starts kicking in."), SerializeField] public AnimationCurve _movementEasingFunction;
        [Tooltip("How far up the numbers move to. When the horizontal animation is in effect, this also serves as the maximum height they may reach."), SerializeField] public float _maxVerticalAnimationMovement;
        [Tooltip("Maximum for the random generation of how far to the sides the numbers move to when the horizontal animation is in effect"), SerializeField] public float _maxHorizontalAnimationMovement;
        [Tooltip("Minimum for the random generation of how far up the numbers move to when the horizontal animation is in effect"), SerializeField] public float _minVerticalAnimationMovement;

        [Tooltip("Minimum scale to apply when the damage elements are far off"), SerializeField] public float _minDistanceScale;
        [Tooltip("Range of distances to interpolate distance-based scaling on"), SerializeField] public Vector2 _minMaxDistance;

        #endregion

        /// <summary>
        /// These thresholds are static and mutable, so a change affects every processor instance
        /// and every later impact. Their values rise in order: 0.2, 0.4, 0.6, 0.8.
        /// </summary>
        public static float AwfulMultiplierThreshold = 0.2f;
        public static float PoorMultiplierThreshold = 0.4f;
        public static float GoodMultiplierThreshold = 0.6f;
        public static float GreatMultiplierThreshold = 0.8f;

        public List<PoolableDamageVE> _damageGizmosAwaitingAnimationStart;
        public VisualElementPool _visualElementPool;
        /// <summary>
        /// Carried from one impact to the next through DamageGizmoSettings.
        /// </summary>
        public float _timeLastShot;
        public List<PoolableDamageVE> _initializedDamageVEs;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Awake()
        {
            _visualElementPool = new VisualElementPool(_damageGizmo);
            _damageGizmosAwaitingAnimationStart = new List<PoolableDamageVE>();
            _initializedDamageVEs = new List<PoolableDamageVE>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Walking backwards lets null entries be removed without skipping the element that
            // shifts into the freed slot.
            for (int i = _initializedDamageVEs.Count - 1; i >= 0; i--)
            {
                if (_initializedDamageVEs[i] == null)
                {
                    _initializedDamageVEs.RemoveAt(i);
                    continue;
                }
                _initializedDamageVEs[i].ManualUpdate();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ProcessImpact(ImpactData impactData)
        {
            var targetTransform = impactData.Target.HitBoxRootTransform;
            // Unity's bool conversion also treats a destroyed Transform as false, so hits on
            // removed targets are dropped.
            if (!targetTransform)
            {
                return;
            }

            Vector3 damageNumberPosition = targetTransform.TransformPoint(impactData.Point);
            
            // Check zeroed terrain
            if (IsZeroedTerrainOrFriendly(impactData))
            {
                return;
            }
            
            // A fresh settings object is built for each impact, so changes to the serialized
            // tuning fields apply from the next hit onward.
            DamageGizmoSettings settings = new DamageGizmoSettings(
                _visualElementPool,
                SYSALIN.Client.UI.MarkerIcons.Cache.MainCamera,
                _maxVerticalAnimationMovement,
                _maxHorizontalAnimationMovement,
                _minVerticalAnimationMovement,
                _shotsHorizontalMovementThreshold,
                _timeLastShot,
                _uiDocument,
                DAMAGE_TYPE_CLASS,
                AwfulMultiplierThreshold,
                PoorMultiplierThreshold,
                GoodMultiplierThreshold,
                GreatMultiplierThreshold,
                AWFUL_COMBINATION,
                POOR_COMBINATION,
                AVERAGE_COMBINATION,
                GOOD_COMBINATION,
                GREAT_COMBINATION,
                 _minDistanceScale,
                _minMaxDistance
            );

            var damageTaken = new DamageTakenWithPosition(damageNumberPosition, impactData.Damage);
            var damageVE = new PoolableDamageVE(damageTaken, settings);
            // Tracking the element here is what lets Update call ManualUpdate on it every frame.
            _initializedDamageVEs.Add(damageVE);   
            
            // Set timer reference for the delay since the last ray
            _timeLastShot = settings._timeLastShot;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsZeroedTerrainOrFriendly(ImpactData impactData)
        {
            // A target that is not a GameObjectMap becomes null here, which leaves ogre null.
            GameObjectMap gameObjectMap = impactData.Target as GameObjectMap;
            // note: target can also be a map (i.e. terrain) with max health zero
            Ogre ogre = !gameObjectMap ? null : gameObjectMap.Simulated;
            // Example: a GameObjectMap with no Simulated object and MaxHealth 0 counts as zeroed
            // terrain. Any target without an Ogre whose MaxHealth is 0 or less counts too, not
            // only maps.
            bool isZeroedTerrain = ogre == null && impactData.Target.MaxHealth <= 0;
            // Friendly fire is checked only when there is an Ogre, comparing it with the active
            // character of Common.Controller.
            bool friendlyFire = ogre != null && Common.IsFriendlyOrSelf(Common.Controller.ActiveCharacter.gameObject, ogre.gameObject);

            // The method returns true when either condition holds, and ProcessImpact then shows
            // nothing.
            if (!isZeroedTerrain && !friendlyFire)
            {
                return false;
            }

            return true;
        }
    }
}
