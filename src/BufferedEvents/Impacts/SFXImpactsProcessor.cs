using System.Collections.Generic;
using SYSALIN;
using SYSALIN.Client.Combat;
using Gameplay.Damage;
using UnityEngine;
using Debug = UnityEngine.Debug;
using SYSALIN.Space;
using Sirenix.Utilities;
using UnityEngine.Assertions;
using UnityEngine.Pool;
using UnityEngine.Rendering;
using Opsive.UltimateCharacterController;
using Opsive.UltimateCharacterController.FirstPersonController;
using Opsive.UltimateCharacterController.FirstPersonController.Character;
using Opsive.UltimateCharacterController.Game;
using SYSALIN.GameLoopStateMachine;

#if UNITY_EDITOR
using Sirenix.OdinInspector.Editor;
using UnityEditor;
#endif

namespace BufferedEvents.Impacts
{
    public partial class SFXImpactsProcessor : ImpactsProcessor
    {
        #region Properties

        [SerializeField] public bool _enableSameFrameCloseDistanceGrouping;
        [SerializeField] public bool _enableStealing;
        [SerializeField] public bool _enableWeaponSnapshot;
        [Tooltip("The number of concurrent effects allowed to coexist within GroupingDistance before stealing kicks in"), SerializeField] public int _stealingAllowedNumberOfConcurrentEffects;

        [SerializeField] public float _groupingDistance;
        /// <summary>
        /// The distance at which Stealing and SameFrameGrouping are applied, if enabled.
        /// </summary>
        [Tooltip("The distance at which Stealing and SameFrameGrouping are applied, if enabled.")]
        public float GroupingDistance
        {            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _groupingDistance;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => _groupingDistance = value;
        }

        public Dictionary<DamageType, DamageTypeFX> _damageTypeLinkedFX;
        public Dictionary<DefenseType, DefenseTypeFX> _defenseTypeLinkedFX;

        public Dictionary<KeyValuePair<DamageType,DefenseType>, List<PoolableImpactSound>> instantiatedDamageSounds = new Dictionary<KeyValuePair<DamageType, DefenseType>, List<PoolableImpactSound>>();
        public Dictionary<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactSound>> instantiatedDefenseSounds = new Dictionary<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactSound>>();
        public Dictionary<KeyValuePair<DamageType,DefenseType>, List<PoolableImpactSound>> currentFrameDamageSounds = new Dictionary<KeyValuePair<DamageType, DefenseType>, List<PoolableImpactSound>>();
        public Dictionary<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactSound>> currentFrameDefenseSounds = new Dictionary<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactSound>>();
        #endregion

        public Dictionary<PoolableImpactFX, ImpactFXPool> _soundPools = new Dictionary<PoolableImpactFX, ImpactFXPool>();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start()
        {
            InitializeRelationsDamageDefenseFXs();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            if (GameStateMachine.Instance != null) GameStateMachine.Instance.OnStateChanged += OnLocalGameStateChanged;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            if (GameStateMachine.Instance != null) GameStateMachine.Instance.OnStateChanged -= OnLocalGameStateChanged;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLocalGameStateChanged(SYSALIN.GameLoopStateMachine.IState oldstate, SYSALIN.GameLoopStateMachine.IState newstate)
        {
            if (oldstate != null && oldstate is SYSALIN.GameLoopStateMachine.GameStates.GSIngame) ClearAllSounds();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Process()
        {
            base.Process();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ProcessImpact(ImpactData impactData)
        {
            if ((impactData.Target is UnityEngine.Object targetObject && targetObject == null) || impactData.Target.HitBoxRootTransform == null) return;
            Vector3 position = impactData.Target.HitBoxRootTransform.TransformPoint(impactData.Point);
            Quaternion rotation = Quaternion.LookRotation(position - impactData.Target.HitBoxRootTransform.position);
            DamageTypeFX damageTypeFX = GetDamageTypeFXFromType(impactData.DamageType);
            DefenseTypeFX defenseTypeFX = GetDefenseTypeFXFromDefenseType(impactData.DefenseType);

            if (damageTypeFX != null )
            {
                ActivateDamageTypeFX(impactData.Target, damageTypeFX, impactData.Size, impactData.DefenseType,position, rotation);
            }

            if (impactData.IsMine && impactData.DefenseType != null)
            {
                if (defenseTypeFX != null)
                {
                    ActivateDefenseTypeFX(impactData.Target, defenseTypeFX, impactData.Size, impactData.DamageType, position, rotation);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Update()
        {
            ClearReferencesToFinishedSounds();

            ManageSoundStealing();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearReferencesToFinishedSounds()
        {
            foreach (KeyValuePair<KeyValuePair<DamageType,DefenseType>, List<PoolableImpactSound>> keyValuePair in instantiatedDamageSounds)
            {
                for (int i = keyValuePair.Value.Count - 1; i >= 0; i--)
                {
                    if (keyValuePair.Value[i] == null)
                    {
                        keyValuePair.Value.RemoveAt(i);
                    }
                }
            }
            foreach (KeyValuePair<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactSound>> keyValuePair in instantiatedDefenseSounds)
            {
                for (int i = keyValuePair.Value.Count - 1; i >= 0; i--)
                {
                    if (keyValuePair.Value[i] == null)
                    {
                        keyValuePair.Value.RemoveAt(i);
                    }
                }
            }
        }

        #region Sound Limit and Stealing
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivateDamageTypeFX(IDamageReceiver target, DamageTypeFX damageTypeFX, ImpactSize impactSize, DefenseType defenseType,
            Vector3 fxPosition, Quaternion fxRotation)
        {
            var setup = damageTypeFX._generalDamageSound.IsCorrectlySetup();
            var neededPoolableImpactSound = damageTypeFX.GetImpactSFX(target, defenseType, impactSize);
            if (!_soundPools.ContainsKey(neededPoolableImpactSound)) _soundPools.Add(neededPoolableImpactSound, new ImpactFXPool(neededPoolableImpactSound));
            PoolableImpactSound currentImpactSound = _soundPools[neededPoolableImpactSound].Get() as PoolableImpactSound;
            currentImpactSound.gameObject.transform.position = fxPosition;
            currentImpactSound.gameObject.transform.rotation = fxRotation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivateDefenseTypeFX(IDamageReceiver target, DefenseTypeFX defenseTypeFX, ImpactSize impactSize, DamageType damageType, Vector3 fxPosition, Quaternion fxRotation)
        {
            var setup = defenseTypeFX._generalDefenseSound.IsCorrectlySetup();
            var neededPoolableImpactSFX = defenseTypeFX.GetImpactSFX(target, damageType, impactSize);
            if (!_soundPools.ContainsKey(neededPoolableImpactSFX)) _soundPools.Add(neededPoolableImpactSFX, new ImpactFXPool(neededPoolableImpactSFX));
            PoolableImpactSound currentImpactSound = _soundPools[neededPoolableImpactSFX].Get() as PoolableImpactSound;
            currentImpactSound.gameObject.transform.position = fxPosition;
            currentImpactSound.gameObject.transform.rotation = fxRotation;
        }
        #endregion
        
        #region Relations
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitializeRelationsDamageDefenseFXs()
        {
            _damageTypeLinkedFX = new Dictionary<DamageType, DamageTypeFX>();
            _defenseTypeLinkedFX = new Dictionary<DefenseType, DefenseTypeFX>();
            DamageTypesFXTable damageTypesFXTable = DamageTypesFXTable.GetTable();
            DefenseTypesFXTable defenseTypesFXTable = DefenseTypesFXTable.GetTable();
            
            for (int i = 0; i < damageTypesFXTable.DamageTypeFXs.Count; i++)
            {
                _damageTypeLinkedFX.Add(damageTypesFXTable.DamageTypeFXs[i].DamageType,damageTypesFXTable.DamageTypeFXs[i]);
            }
            for (int i = 0; i < defenseTypesFXTable.DefenseTypeFXs.Count; i++)
            {
                _defenseTypeLinkedFX.Add(defenseTypesFXTable.DefenseTypeFXs[i].DefenseType,defenseTypesFXTable.DefenseTypeFXs[i]);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DamageTypeFX GetDamageTypeFXFromType(DamageType damageType)
        {
            DamageTypeFX defaultDamageTypeFX = DamageTypesFXTable.GetTable().DefaultDamageTypeFX;
            if (_damageTypeLinkedFX.ContainsKey(damageType))
            {
                return _damageTypeLinkedFX[damageType];
            }
            else
            {
                return defaultDamageTypeFX;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DefenseTypeFX GetDefenseTypeFXFromDefenseType(DefenseType defenseType)
        {
            DefenseTypeFX defaultDefenseTypeFX = DefenseTypesFXTable.GetTable().DefaultDefenseTypeFX;
            if (_defenseTypeLinkedFX.ContainsKey(defenseType))
            {
                return _defenseTypeLinkedFX[defenseType];
            }
            else
            {
                if (DefenseTypesFXTable.DEFAULTING_ERROR_DEBUG || Common.DebuggerMode)
                {
                    Debug.Log(("DefenseType Not Configured on Scriptable Objects and Tables. Add DefenseType or Fix the Dictionary. Getting Default DefenseType"));
                }
                return defaultDefenseTypeFX;
            }
        }
        #endregion
        
        #region Grouping and Stealing

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AreEffectsCloseEnough(Vector3 firstPosition, Vector3 secondPosition)
        {
            return (firstPosition - secondPosition).magnitude <= _groupingDistance;
        }
        #endregion
    }
}
