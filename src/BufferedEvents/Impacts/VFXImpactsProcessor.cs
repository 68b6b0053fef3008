/*
 * Spawns pooled visual effects at impact points. Start builds lookup tables from
 * DamageTypesFXTable and DefenseTypesFXTable. ProcessImpact then converts each buffered hit to a
 * world position and a rotation facing out from the target's hit-box root, picks the DamageTypeFX
 * and DefenseTypeFX assets, and activates a visual from each through a per-prefab ImpactFXPool
 * kept in _visualPools. Defense visuals appear only for hits with IsMine set, and leaving the
 * in-game state triggers ClearAllVisuals.
 */
using System.Collections.Generic;
using SYSALIN;
using SYSALIN.Client.Combat;
using Gameplay.Damage;
using UnityEngine;
using Debug = UnityEngine.Debug;
using SYSALIN.Space;
using UnityEngine.Assertions;
using UnityEngine.Pool;
using UnityEngine.VFX;
using Opsive.UltimateCharacterController.FirstPersonController.Character;
using Opsive.UltimateCharacterController.Game;
using SYSALIN.GameLoopStateMachine;

namespace BufferedEvents.Impacts
{
    public partial class VFXImpactsProcessor : ImpactsProcessor
    {
        #region Properties

        [SerializeField] public bool _enableSameFrameCloseDistanceGrouping;
        [SerializeField] public bool _enableStealing;
        [Tooltip("The number of concurrent effects allowed to coexist within GroupingDistance before stealing kicks in"), SerializeField] public int _stealingAllowedNumberOfConcurrentEffects;

        /// <summary>
        /// AreEffectsCloseEnough reads this value as an inclusive world-space distance limit.
        /// </summary>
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

        /// <summary>
        /// Both maps are built in Start. ProcessImpact and the lookup methods depend on them, so an
        /// impact processed before Start meets null dictionaries.
        /// </summary>
        public Dictionary<DamageType, DamageTypeFX> _damageTypeLinkedFX;
        public Dictionary<DefenseType, DefenseTypeFX> _defenseTypeLinkedFX;

        /// <summary>
        /// These tracking lists are keyed by a damage/defense pair, and Update prunes the entries
        /// whose effects have been destroyed.
        /// </summary>
        public Dictionary<KeyValuePair<DamageType, DefenseType>, List<PoolableImpactVisual>> instantiatedDamageVisuals = new Dictionary<KeyValuePair<DamageType, DefenseType>, List<PoolableImpactVisual>>();
        public Dictionary<KeyValuePair<DefenseType, DamageType>, List<PoolableImpactVisual>> instantiatedDefenseVisuals = new Dictionary<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactVisual>>();
        public Dictionary<KeyValuePair<DamageType, DefenseType>, List<PoolableImpactVisual>> currentFrameDamageVisuals = new Dictionary<KeyValuePair<DamageType, DefenseType>, List<PoolableImpactVisual>>();
        public Dictionary<KeyValuePair<DefenseType, DamageType>, List<PoolableImpactVisual>> currentFrameDefenseVisuals = new Dictionary<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactVisual>>();
        #endregion

        /// <summary>
        /// One pool per effect prefab, keyed by the prefab asset that the FX lookup returns and
        /// created lazily the first time that prefab is needed.
        /// </summary>
        public Dictionary<PoolableImpactFX, ImpactFXPool> _visualPools = new Dictionary<PoolableImpactFX, ImpactFXPool>();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Builds the type-to-asset dictionaries once, before the first Update of this
            // component.
            InitializeRelationsDamageDefenseFXs();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Subscribes only if the state machine exists when the component is enabled. OnDisable
            // removes the same handler, so re-enabling does not stack duplicate subscriptions.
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
            // Clearing depends on the state being left, not the one entered: any transition out of
            // GSIngame calls ClearAllVisuals.
            if (oldstate != null && oldstate is SYSALIN.GameLoopStateMachine.GameStates.GSIngame) ClearAllVisuals();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Process()
        {
            base.Process();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ProcessImpact(ImpactData impactData)
        {
            // Casting to UnityEngine.Object brings in Unity's overloaded ==, so a destroyed target
            // counts as null, which comparing the interface reference directly would not catch. A
            // missing hit-box root also ends processing.
            if ((impactData.Target is UnityEngine.Object targetObject && targetObject == null) || impactData.Target.HitBoxRootTransform == null) return;
            // Point is local to the hit-box root; TransformPoint moves it to world space by
            // applying the root's position, rotation and scale.
            Vector3 position = impactData.Target.HitBoxRootTransform.TransformPoint(impactData.Point);
            // The effect faces along the line from the root's origin to the hit point. Example: a
            // root at (0,0,0) and a hit at (0,0,2) give a rotation looking down +Z.
            Quaternion rotation = Quaternion.LookRotation(position - impactData.Target.HitBoxRootTransform.position);
            DamageTypeFX damageTypeFX = GetDamageTypeFXFromType(impactData.DamageType);
            // This lookup runs for every hit, even when the defense branch below is skipped, and
            // an unknown type falls back to the table default.
            DefenseTypeFX defenseTypeFX = GetDefenseTypeFXFromDefenseType(impactData.DefenseType);

            // A null result means there is neither a mapped asset nor a table default for this
            // damage type, so no damage visual is shown.
            if (damageTypeFX != null )
            {
                ActivateDamageTypeFX(impactData.Target, damageTypeFX, impactData.Size, impactData.DefenseType,position, rotation);
            }

            // Defense visuals are shown only for hits with IsMine set; ImpactData already stores
            // DefenseType.None for all other hits.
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
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearReferencesToFinishedSounds()
        {
            foreach (KeyValuePair<KeyValuePair<DamageType, DefenseType>, List<PoolableImpactVisual>> keyValuePair in instantiatedDamageVisuals)
            {
                // Iterating backwards keeps RemoveAt from shifting an unchecked entry into an
                // index already visited. Only list contents change, so the enumeration over the
                // dictionary stays valid.
                for (int i = keyValuePair.Value.Count - 1; i >= 0; i--)
                {
                    // A Unity object that has been destroyed also compares equal to null, so
                    // destroyed effects are dropped here along with plain null references.
                    if (keyValuePair.Value[i] == null)
                    {
                        keyValuePair.Value.RemoveAt(i);
                    }
                }
            }
            foreach (KeyValuePair<KeyValuePair<DefenseType,DamageType>, List<PoolableImpactVisual>> keyValuePair in instantiatedDefenseVisuals)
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

        #region Visual Limit and Stealing
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivateDamageTypeFX(IDamageReceiver target, DamageTypeFX damageTypeFX, ImpactSize impactSize, DefenseType defenseType,
            Vector3 fxPosition, Quaternion fxRotation)
        {
            // The returned prefab doubles as the pool key, so every hit that resolves to the same
            // prefab shares one pool.
            var neededPoolableImpactVisual = damageTypeFX.GetImpactVFX(target, defenseType, impactSize);
            // The first use of a prefab creates its pool; a null prefab from the lookup makes
            // ContainsKey throw.
            if (!_visualPools.ContainsKey(neededPoolableImpactVisual)) _visualPools.Add(neededPoolableImpactVisual, new ImpactFXPool(neededPoolableImpactVisual));
            // The pooled item is cast to PoolableImpactVisual, then only placed and rotated; no
            // further reference to it is kept here.
            PoolableImpactVisual currentImpactVisual = _visualPools[neededPoolableImpactVisual].Get() as PoolableImpactVisual;
            currentImpactVisual.gameObject.transform.position = fxPosition;
            currentImpactVisual.gameObject.transform.rotation = fxRotation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivateDefenseTypeFX(IDamageReceiver target, DefenseTypeFX defenseTypeFX, ImpactSize impactSize, DamageType damageType, Vector3 fxPosition, Quaternion fxRotation)
        {
            // Same flow as ActivateDamageTypeFX with the roles swapped: the defense asset is
            // queried by the incoming damage type, and its visual goes through the same
            // _visualPools map.
            var neededPoolableImpactVisual = defenseTypeFX.GetImpactVFX(target, damageType, impactSize);
            if (!_visualPools.ContainsKey(neededPoolableImpactVisual)) _visualPools.Add(neededPoolableImpactVisual, new ImpactFXPool(neededPoolableImpactVisual));
            PoolableImpactVisual currentImpactVisual = _visualPools[neededPoolableImpactVisual].Get() as PoolableImpactVisual;
            currentImpactVisual.gameObject.transform.position = fxPosition;
            currentImpactVisual.gameObject.transform.rotation = fxRotation;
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
            
            // Dictionary.Add throws on a duplicate key. Two table entries with the same DamageType
            // therefore stop initialization at the second one and leave the defense map empty.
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
            // Example: a damage type missing from the table returns DefaultDamageTypeFX, which may
            // itself be null, in which case ProcessImpact skips the damage visual.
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
                // The message is logged only when the table's compile-time flag is on or
                // Common.DebuggerMode is set; the default is returned either way.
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
            // The comparison is inclusive: with _groupingDistance at 2, points exactly 2 apart
            // count as close, while points 2.01 apart do not.
            return (firstPosition - secondPosition).magnitude <= _groupingDistance;
        }
        #endregion
    }
}
