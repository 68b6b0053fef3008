/*
 * Tints the emissive colour of shield emitter meshes by the combined charge of the shield
 * segments. Segments are fetched lazily from the parent ShieldModule. Each segment's ShieldHit
 * event sets the target colour, and Update also recomputes it every frame, eases the current
 * colour toward it and writes it into one material slot of every renderer. When the object also
 * carries a ShieldModule it counts as a prop: it filters that module's damagables and
 * re-subscribes when the shield direction changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay.Damage;
using System;
using SYSALIN.Ship.Modules.Shield;
using System.Linq;

namespace SYSALIN.Ship.Shield.Effects {
    public partial class ShieldEmitterAnimatorEffect : MonoBehaviour
    {
        public Action OnShieldSegmentsChanged;
        public const string MATERIAL_EMISSION_ID = "_EmissiveColor";
        public static readonly int emissiveColor = Shader.PropertyToID(MATERIAL_EMISSION_ID);
        /// <summary>
        /// A charge fraction at or below this picks the low charging colour; above it, the normal
        /// one.
        /// </summary>
        public readonly float _lowThreshold = 0.33f;

        [Header("Setup options")]
        [SerializeField] public SYSALIN.Ship.Modules.Shield.ShieldModule parentModule;
        [SerializeField] public int materialIndex = 3;
        [SerializeField] public bool getChildrenRenderers;
        [SerializeField] public ShieldEffectSetting setting;

        public bool _isProp;
        public MeshRenderer[] _renderers;
        public Color _targetColor;
        public Color _currentColor;
        public List<ShieldDamagable> _shieldSegments;

        public List<ShieldDamagable> ShieldSegments
        {
            get
            {
                // A missing or empty list is fetched again from parentModule on each access, so
                // segments are picked up once the module has them.
                if (_shieldSegments == null || _shieldSegments.Count == 0)
                {
                    _shieldSegments = parentModule.GetShieldSegments;
                }

                return _shieldSegments;
            }
        }

        public void Reset()
        {
            parentModule = GetComponentInParent<SYSALIN.Ship.Modules.Shield.ShieldModule>();

            if (parentModule == null)
                Debug.LogWarning("Please attach this class to any shield emitter");
        }

        public void Awake()
        {
            if (TryGetComponent<SYSALIN.Ship.Modules.Shield.ShieldModule>(out var shieldModule))
            {
                _isProp = true;
                shieldModule.FilterAllShieldDamagable();

                shieldModule.OnShieldDirectionChangedEvent.AddListener(OnShieldDirectionChanged);
            }

            _renderers = getChildrenRenderers ? GetComponentsInChildren<MeshRenderer>() : GetComponents<MeshRenderer>();

            foreach (var segment in ShieldSegments)
                segment.ShieldHit += ShieldHit;

            ShieldChanged();
        }

        public void OnShieldDirectionChanged()
        {
            StopAllCoroutines();

            // The callback passed with a 20 second timeout re-subscribes the hit handler and
            // refreshes the colour; StopAllCoroutines first ends any earlier wait started by this
            // component.
            Components.CoroutineHelper.StartCoroutine(
                this,
                result =>
                {
                    foreach (var segment in ShieldSegments)
                        segment.ShieldHit += ShieldHit;

                    ShieldChanged();
                },
                timeout: 20f
            );
        }

        public void Update()
        {
            if (parentModule == null || _renderers == null)
                return;

            ShieldChanged();

            const float first = 1f / 3f;
            const float second = 2f / 3f;
            float ratio;
            // changeRate is split at thirds and scaled by a third: 0.3 gives sqrt(0.1) ≈ 0.32, 0.5
            // gives 0.167/3 + 0.333 ≈ 0.39, and 1.0 gives 0.111 + 0.667 ≈ 0.78 as the per-frame
            // lerp fraction.
            if (setting.changeRate < first)
                ratio = Mathf.Sqrt(Mathf.Clamp01(setting.changeRate * first));
            else if (setting.changeRate < second)
                ratio = (setting.changeRate - first) * first + first;
            else
                ratio = Mathf.Clamp01((setting.changeRate - second) * first + second);
            
            _currentColor = Color.Lerp(_currentColor, _targetColor, ratio);
            ApplyColor(_currentColor);
        }

        /// <summary>
        /// Only the signs of local x and y are used; a position with a zero coordinate, or with
        /// both negative, falls through to SB, e.g. (0, 1).
        /// </summary>
        public ShieldDirection GetDirectionFromLocalSpaceDirection() =>
            transform.localPosition.x > 0 && transform.localPosition.y < 0 ? ShieldDirection.Stern :
            transform.localPosition.x > 0 && transform.localPosition.y > 0 ? ShieldDirection.Port :
            transform.localPosition.x < 0 && transform.localPosition.y > 0 ? ShieldDirection.Bow : ShieldDirection.SB;

        public void OnDestroy()
        {
            if (_shieldSegments != null)
                foreach (var segment in _shieldSegments)
                    segment.ShieldHit -= ShieldHit;

            if (_isProp)
            {
                if (TryGetComponent<SYSALIN.Ship.Modules.Shield.ShieldModule>(out var shieldModule))
                {
                    // For a prop, the module's segment list is emptied and the direction listener
                    // added in Awake is removed.
                    shieldModule.GetShieldSegments.Clear();
                    shieldModule.OnShieldDirectionChangedEvent.RemoveListener(OnShieldDirectionChanged);
                }
            }

            if (_shieldSegments != null)
                _shieldSegments.Clear();

            OnShieldSegmentsChanged = null;
        }

        public Color GetShieldStateColor()
        {
            // This is summed hit points over summed maxima across all segments, not an average of
            // each segment's fraction.
            var percentage = ShieldSegments.Sum(o => o.HitPoints) / ShieldSegments.Sum(o => o.MaxHitPointsValue);
            return percentage > _lowThreshold ? setting.IsChargingNormal : setting.IsChargingLow;
        }

        public void ShieldHit(DamageType _, Vector3 __, Quaternion ___, bool ____)
        {
            _targetColor = GetShieldStateColor();
        }

        public void ShieldChanged()
        {
            var color = GetShieldStateColor();

            if (!ReferenceEquals(color, _targetColor))
            {
                // Every frame checks the shield sate and color.
                _targetColor = color;
            }

            ApplyColor(_currentColor);
        }

        public void ApplyColor(Color color)
        {
            for (var i = 0; i < _renderers.Length; i++)
            {
                // Renderer.materials returns instanced copies, so the array is written back after
                // the change; every renderer needs more than materialIndex materials.
                var materials = _renderers[i].materials;

                materials[materialIndex].SetColor(emissiveColor, color);
                _renderers[i].materials = materials;
            }
        }
    }
}
