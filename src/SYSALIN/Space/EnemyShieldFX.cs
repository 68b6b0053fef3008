/*
 * Drives the look and sound of an enemy shield mesh from the state of the Shield component found
 * on a parent object. Initialize runs once from OnEnable. It takes the renderer's per-instance
 * material and subscribes handlers to the Shield's invulnerability, reboot, generation and
 * destroyed events. Those handlers store one of two EnemyShieldFXSetting assets (normal or
 * invulnerable) in _currentSetting and write tint, fresnel, clipping and alpha values into the
 * material through cached shader property IDs. UpdateInterval re-applies these values on each
 * call. OnShieldKilled and OnShieldRestored switch the Animator's active flag and play the break
 * sound, and OnDestroy undoes the subscriptions made in Initialize.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Utils;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Space
{
    /// <summary>
    /// Asset holding one set of shield look values. EnemyShieldFX keeps one instance for normal
    /// shields and one for invulnerable shields, and switches _currentSetting between them.
    /// </summary>
    [CreateAssetMenu(fileName = "EnemyShieldFXSetting", menuName = "ScriptableObjects/EnemyShieldFXSetting")]
    public class EnemyShieldFXSetting : ScriptableObject
    {
        /// <summary>
        /// Animator parameter names, hashed once into EnemyShieldFX.ShieldAnimHit and
        /// ShieldAnimActive.
        /// </summary>
        public const string ANIM_HIT = "ShieldHit";
        public const string ANIM_ACTIVE = "ShieldIsActive";

        /// <summary>
        /// Shader property IDs are resolved once, when the class is first used, so material writes
        /// avoid string lookups. The names must match the properties of the shield shader.
        /// </summary>
        public static readonly int ColorTintID = Shader.PropertyToID("_ColorTint");
        public static readonly int FresnelPowerID = Shader.PropertyToID("_FresnelPower");
        public static readonly int AlphaClippingID = Shader.PropertyToID("_Clipping");
        public static readonly int AlphaClippingNoiseID = Shader.PropertyToID("_ClippingNoise");
        public static readonly int FresnelMultiplierID = Shader.PropertyToID("_FresnelMultiplier");
        public static readonly int AlphaID = Shader.PropertyToID("_Alpha");

        /// <summary>
        /// HDR colour with alpha, so tint intensities above 1 can be stored.
        /// </summary>
        [SerializeField, ColorUsage(true, true)]
        public Color baseShieldColor;

        /// <summary>
        /// Tint used when the shield's HP ratio falls to a handler's threshold: 35% in
        /// OnInvulnerabilityChanged and OnShieldHit, 50% in UpdateInterval.
        /// </summary>
        [SerializeField, ColorUsage(true, true)]
        public Color lowHealthColor;

        [SerializeField] public float baseShieldFresnelPower = 0.5f;

        [SerializeField] public float shieldFresnelMultiplier = 6.22f;

        [SerializeField] public float alpha = 1.25f;

        /// <summary>
        /// UpdateInterval passes this through Mathf.Max(0, ...), so the default -0.2 is written to
        /// the shader as 0.
        /// </summary>
        [SerializeField] public float clippingDefault = -0.2f;

        [SerializeField] public float alphaClippingNoise = 0.05f;

        [SerializeField] public AnimationCurve clippingCurve;
        
        /// <summary>
        /// Read-only views over the public fields above. EnemyShieldFX reads the getters in some
        /// places and the fields directly in others, and both return the same values.
        /// </summary>
        public Color BaseShieldColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => baseShieldColor;
        }

        public Color LowHealthColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => lowHealthColor;
        }

        public float BaseShieldFresnelPower
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => baseShieldFresnelPower;
        }

        public float ShieldFresnelMultiplier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => shieldFresnelMultiplier;
        }

        public float Alpha
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => alpha;
        }

        public float ClippingDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => clippingDefault;
        }

        public float AlphaClippingNoise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => alphaClippingNoise;
        }

        public AnimationCurve ClippingCurve
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => clippingCurve;
        }
    }

    public partial class EnemyShieldFX : MonoBehaviour
    {
        /// <summary>
        /// Overwritten by Initialize with the first Shield found on this object or its parents.
        /// </summary>
        public Shield EnemyShield;
        /// <summary>
        /// Overwritten by Initialize with the MeshRenderer on this object.
        /// </summary>
        public MeshRenderer ShieldRenderer;
        /// <summary>
        /// Not set by Initialize, so it must be assigned in the inspector. OnShieldKilled and
        /// OnShieldRestored use it without checking for null.
        /// </summary>
        public Animator AnimatorComponent;
        /// <summary>
        /// Enabled and played by OnShieldKilled, but only when the shield is not invulnerable.
        /// </summary>
        public StudioEventEmitter AudioBreak;

        /// <summary>
        /// The former name keeps references stored in existing scenes and prefabs.
        /// </summary>
        [FormerlySerializedAs("AudioRestore")]
        public StudioEventEmitter AudioRestoreNormal;

        public StudioEventEmitter AudioRestoreInvulnerable;

        /// <summary>
        /// Hashed once per type so that animator calls compare ints rather than strings.
        /// </summary>
        public static readonly int ShieldAnimHit = Animator.StringToHash(EnemyShieldFXSetting.ANIM_HIT);
        public static readonly int ShieldAnimActive = Animator.StringToHash(EnemyShieldFXSetting.ANIM_ACTIVE);
        
        [SerializeField]
        public EnemyShieldFXSetting normalShieldSetting;
        
        [SerializeField]
        public EnemyShieldFXSetting invulnerableShieldSetting;
        
        /// <summary>
        /// Renderer.material gives this renderer its own material instance, so writes here change
        /// only this shield and not other objects that share the asset.
        /// </summary>
        public Material _materialCopy;
        
        /// <summary>
        /// Null until OnInvulnerabilityChanged or SetupShieldVisuals assigns it. OnShieldHit and
        /// UpdateInterval read its colours and floats, so one of those must run first.
        /// </summary>
        public EnemyShieldFXSetting _currentSetting;

        /// <summary>
        /// Guards Initialize so that repeated OnEnable calls do not subscribe the handlers twice.
        /// </summary>
        public bool _isInit = false;
        public float _breakTimer = 0;
        /// <summary>
        /// Time from the orbit manager's fixed-update clock at which the reboot ends. It stays 0
        /// until the first reboot, and UpdateInterval only acts on it once it is positive.
        /// </summary>
        public float _timeStampToReboot = 0;
        public float _totalRebootTime = 0;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // Returns on every call after the first, so a re-enabled object keeps its original
            // subscriptions.
            if(_isInit)
                return;
            
            // Set before any other work so that a nested call during setup returns straight away.
            _isInit = true;

            EnemyShield = GetComponentInParent<Shield>();
            ShieldRenderer = GetComponent<MeshRenderer>();
            // Accessing .material creates the per-renderer instance. From this point
            // sharedMaterial returns that same instance, which OnInvulnerabilityChanged relies on
            // when it sets the keywords.
            _materialCopy = ShieldRenderer.material;

            // Handlers are attached to the Shield's current ModifiableInt objects and delegates.
            // OnDestroy removes them in the same way.
            EnemyShield.Invulnerability.OnValueChanged.AddListener(OnInvulnerabilityChanged);
            EnemyShield.OnShieldRebooting += OnShieldRebooting;
            
            EnemyShield.ShieldGenerationEnabled.OnValueChanged.AddListener(OnShieldGenerationToggled);
            
            EnemyShield.OnShieldGenerated += OnShieldRestored;
            EnemyShield.OnShieldDestroyed += OnShieldKilled;
            
            // Headless runs switch the visual object off after wiring. OnDisable does nothing
            // here, so the subscriptions stay attached.
            if(GameDef.IsHeadless)
                gameObject.SetActive(false);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInvulnerabilityChanged()
        {
            // A value of 0 means a normal shield, and any other value selects the invulnerable
            // setting.
            if (EnemyShield.Invulnerability.Value == 0)
            {
                _currentSetting = normalShieldSetting;
                UpdateShieldRebootColor(false);
                // Low-health tint applies at or below 35% of MaxHp. With MaxHp 100, Currenthp 40
                // gives the base colour and Currenthp 35 gives the low-health colour.
                var shieldColor = EnemyShield.Currenthp > EnemyShield.MaxHp * 0.35f
                    ? _currentSetting.BaseShieldColor
                    : _currentSetting.LowHealthColor;
                _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, shieldColor);
                
                _materialCopy.SetFloat(EnemyShieldFXSetting.FresnelPowerID, _currentSetting.baseShieldFresnelPower);

                // This is the same instance as _materialCopy, and the keyword list replaces any
                // keywords it already had. The invulnerable branch leaves the keywords as they
                // were.
                ShieldRenderer.sharedMaterial.shaderKeywords =
                    new string[] { "_COLOR_TINT", "_FRESNEL_POWER", "_DISSOLVE_NOISE_AND_CLIP", "_ALPHA" };
            }
            else
            {
                // The invulnerable tint ignores HP and always uses the setting's base colour.
                _currentSetting = invulnerableShieldSetting;
                UpdateShieldRebootColor(true);
                var shieldColor = _currentSetting.BaseShieldColor;
                
                _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, shieldColor);

                _materialCopy.SetFloat(EnemyShieldFXSetting.FresnelPowerID, _currentSetting.baseShieldFresnelPower);
            }
        }

        
        /// <summary>
        /// OnEnable event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Runs first so that EnemyShield is assigned before it is read below.
            Initialize();
            
            // _isInit is always true after Initialize, so only the generation flag decides this
            // branch.
            if(_isInit && EnemyShield.ShieldGenerationEnabled.Value != 0)
            {
                // Invokes the Shield's delegate directly, which runs OnShieldRestored and any
                // other subscribers. Initialize added OnShieldRestored, so the delegate is not
                // null here.
                EnemyShield.OnShieldGenerated();
            }
        }

        /// <summary>
        /// Subscribed to generation toggles, but its body is empty, so a toggle changes nothing
        /// here until UpdateInterval runs again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShieldGenerationToggled()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShieldRebooting(int value)
        {
            // value is the restore delay as an int, the same delay Shield uses to schedule
            // GenerateShield. For example, at time 120 with a delay of 5, UpdateInterval starts
            // reacting at 125.
            _timeStampToReboot = StarSystemOrbitManager.Instance.CurrentFixedUpdateTime + value;
            _totalRebootTime = value;

            // The invulnerable setting's low-health colour is used as the reboot tint whether or
            // not the shield is invulnerable, and the step is skipped if that asset is missing.
            if (invulnerableShieldSetting != null)
                _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, invulnerableShieldSetting.LowHealthColor);

            UpdateShieldRebootColor(EnemyShield.Invulnerability.Value != 0);
        }
        
        /// <summary>
        /// OnDisable event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
        }


        /// <summary>
        /// Changes the appropriate shield parameters on the shader to reflect the hit of the shield
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShieldHit()
        {
            // Clears the hit flag on the HitFX animator of the local player ship's current enemy
            // target, using HitFX's own hash. This is not AnimatorComponent.
            SYSALIN.Client.CB_PlayerShip.Instance.LocalShipObjects.EnemyTarget.HitFX.Animator.SetBool(
                HitFX.ShieldAnimHit, false);

            // With the override left at its default of -1, the base colour is always used.
            // Otherwise a current-to-max ratio of 0.3 selects the low-health colour and 0.4
            // selects the base colour.
            if (EnemyShield != null && EnemyShield.NormalizedPercentHPOnRechargeOverride != -1)
            {
                if ((EnemyShield.currentHPModifiable.Value / EnemyShield.MaxShieldHp) <= 0.35f)
                {
                    _materialCopy?.SetColor(EnemyShieldFXSetting.ColorTintID, _currentSetting.LowHealthColor);
                }
                else
                {
                    _materialCopy?.SetColor(EnemyShieldFXSetting.ColorTintID, _currentSetting.BaseShieldColor);
                }
            }
            else
            {
                _materialCopy?.SetColor(EnemyShieldFXSetting.ColorTintID, _currentSetting.BaseShieldColor);
            }
        }

        /// <summary>
        /// Get UpdateInterval event from the FixedUpdateAggregator
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateInterval()
        {
            // Runs only while generation is enabled and the animator has the shield marked active,
            // which OnShieldRestored sets and OnShieldKilled clears.
            if (EnemyShield.ShieldGenerationEnabled.Value != 0 && AnimatorComponent != null &&
                AnimatorComponent.GetBool(ShieldAnimActive))
            {
                float previousClipping = _currentSetting.clippingDefault;

                _materialCopy.SetFloat(EnemyShieldFXSetting.AlphaClippingID, Mathf.Max(0.0f, previousClipping));
                _materialCopy.SetFloat(EnemyShieldFXSetting.AlphaID, _currentSetting.Alpha);
                _materialCopy.SetFloat(EnemyShieldFXSetting.FresnelMultiplierID,
                    _currentSetting.shieldFresnelMultiplier);
            }

            // Uses a 50% threshold, so 50 of 100 HP already selects the low-health tint. This
            // overwrites any tint that a handler set since the last call.
            if (EnemyShield.currentHPModifiable.Value / EnemyShield.MaxShieldHp <= 0.5f)
            {
                _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, _currentSetting.LowHealthColor);
            }
            else
            {
                _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, _currentSetting.BaseShieldColor);
            }

            // Runs after the first block, so whenever both components are set, the clipping value
            // written last is 0.
            if (AnimatorComponent != null && ShieldRenderer != null)
            {
                _materialCopy.SetFloat(EnemyShieldFXSetting.AlphaClippingID, 0.0f);
                _materialCopy.SetFloat(EnemyShieldFXSetting.AlphaID, _currentSetting.Alpha);
                _materialCopy.SetFloat(EnemyShieldFXSetting.FresnelMultiplierID,
                    _currentSetting.shieldFresnelMultiplier);
            }

            if (EnemyShield.Invulnerability.Value != 0)
            {
                // A stamp of 0 means no reboot has happened yet. The stamp is not cleared here, so
                // the reboot colour is refreshed on every later call while the shield stays
                // invulnerable.
                if (StarSystemOrbitManager.Instance.CurrentFixedUpdateTime >= _timeStampToReboot &&
                    _timeStampToReboot > 0)
                {
                    UpdateShieldRebootColor(EnemyShield.Invulnerability.Value != 0);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            // Mirrors the subscriptions in Initialize. Every line except the Invulnerability one
            // assumes that Initialize ran and EnemyShield is set.
            EnemyShield.OnShieldGenerated -= OnShieldRestored;
            EnemyShield.ShieldGenerationEnabled.OnValueChanged.RemoveListener(OnShieldGenerationToggled);
            
            EnemyShield.OnShieldDestroyed -= OnShieldKilled;
            EnemyShield.OnShieldRebooting -= OnShieldRebooting;
            
            if (EnemyShield.Invulnerability != null)
                EnemyShield.Invulnerability.OnValueChanged.RemoveListener(OnInvulnerabilityChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupShieldVisuals(EnemyShieldFXSetting settings)
        {
            // Only swaps the stored setting. The material is not touched until the next handler or
            // UpdateInterval call.
            _currentSetting = settings;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShieldKilled()
        {
            if (EnemyShield.Invulnerability.Value == 0)
            {
                AudioBreak.enabled = true;
                AudioBreak.Play();
                UpdateShieldRebootColor(false);
            }
            else
            {
                UpdateShieldRebootColor(true);
            }
            
            
            // Only when the shield is marked active: the pending hit trigger is reset and the flag
            // is cleared, which also stops the first block of UpdateInterval.
            if (AnimatorComponent.GetBool(ShieldAnimActive))
            {
                AnimatorComponent.ResetTrigger(ShieldAnimHit);
                AnimatorComponent.SetBool(ShieldAnimActive, false);
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShieldRestored()
        {
            // Picks the tint that matches the current invulnerability state and turns the renderer
            // back on.
            if (EnemyShield.Invulnerability.Value != 0)
            {
                UpdateShieldVisualsToInvulnerableShield();
                _materialCopy?.SetColor(EnemyShieldFXSetting.ColorTintID, invulnerableShieldSetting.BaseShieldColor);
            }
            else
            {
                UpdateShieldVisualsToNormalShield();
                _materialCopy?.SetColor(EnemyShieldFXSetting.ColorTintID, normalShieldSetting.BaseShieldColor);
            }

            // Writes the same tint a second time, but skips the write when the matching setting
            // asset is missing.
            if (EnemyShield.Invulnerability.Value != 0)
            {
                if (invulnerableShieldSetting != null)
                    _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, invulnerableShieldSetting.BaseShieldColor);
            }
            else
            {
                if (normalShieldSetting != null)
                    _materialCopy.SetColor(EnemyShieldFXSetting.ColorTintID, normalShieldSetting.BaseShieldColor);
            }

            // Marks the shield active, which lets UpdateInterval's first block run and lets
            // OnShieldKilled's check pass.
            AnimatorComponent.SetBool(ShieldAnimActive, true);
        }

        /// <summary>
        /// Both this method and UpdateShieldVisualsToInvulnerableShield only enable the renderer.
        /// The two looks differ only in the tint the caller writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateShieldVisualsToNormalShield()
        {
            ShieldRenderer.enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateShieldVisualsToInvulnerableShield()
        {
            ShieldRenderer.enabled = true;
        }
    }
}
