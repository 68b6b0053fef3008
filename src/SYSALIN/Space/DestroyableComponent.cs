/*
 * Tracks hit points for a networked, damageable part of an orbit object and drives its death.
 * Damage, healing and network reads all write through the HitPoints setter. That setter raises
 * HitPointsChanged and, on the owning client once health reaches zero, asks the master client to
 * destroy the part and also destroys it locally. Stats are registered with the orbit object on
 * enable and take on the parent's stats when it loads. A kill first notifies OnKilled subscribers
 * and each DestroyableComponentEffect listed on the orbit object, then may destroy the object and
 * spawns the death effects.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Combat;
using FMODUnity;
using Gameplay;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using VFX;

namespace SYSALIN.Space
{
    [RequireComponent(typeof(PhotonView))]
    public partial class DestroyableComponent : MonoBehaviourPun, IDamageable, IDamageReceiver, IHitReceiver, ISelfReferencingResourceAsset, IStatCollectionHolder, ITaggable, IPunObservable

    {
        /// <summary>
        /// Death settings: ParentHealthAmount reads parentDamageAmount, and OnKilledSwapGameObjects
        /// reads destroyWhenKilled and deathVfx.
        /// </summary>
        [Serializable]
        public class OnDestroyOptions
        {
            [Tooltip("Fixed damage value or multiplicative value of parent health")]
            public FixedOrGradientValue parentDamageAmount;
            public bool destroyWhenKilled = true;
            public GameObject[] hide;
            public GameObject[] showRandom;

            public HitVfxWithPositions deathVfx;

            public void SpawnVfx(DestroyableComponent destroyableComponent)
            {
                // Death VFX is optional; when none is assigned, nothing spawns.
                if (deathVfx != null)
                {
                    deathVfx.SpawnVfxWithOffset(destroyableComponent.CentralPosition);
                }
            }
        }
        
        public Action OnHit;
        public Action<DestroyableComponent> OnKilled;
        public event Action<float, float> HitPointsChanged;
        public event Action<bool> InvulnurabilityChanged;
        public Transform HolderTransform => transform;
        
        [SerializeField]
        public CsTag[] csTags;
        public CsTag[] CsTags => csTags;
        [SerializeField]
        public GUIDUnion assetGuid;
        /// <summary>
        /// Static registry that each component adds itself to in OnEnable and removes itself from
        /// in OnDisable and OnDestroy; the second removal does nothing, because List.Remove returns
        /// false for an absent item.
        /// </summary>
        public static List<IDamageable> s_damagableList = new();

        /// <summary>
        /// Linear scan that returns the first entry whose GetViewID equals id. For this class that
        /// value is the Unity instance ID, which is assigned per running process. Returns false
        /// with null when nothing matches, including on an empty list.
        /// </summary>
        public static bool TryGetDamagable(int id, out IDamageable iDamageable)
        {
            var numDamagables = s_damagableList.Count;
            for (int i = 0; i < numDamagables; i++)
            {
                if (s_damagableList[i].GetViewID() == id)
                {
                    iDamageable = s_damagableList[i];
                    return true;
                }
            }

            iDamageable = null;
            return false;
        }
        
        [FormerlySerializedAs("startingHitPoints")]
        [Tooltip("Fixed health value or multiplicative value of parent health")]
        [SerializeField]
        public FixedOrGradientValue startingMaxHitPoints;
        [SerializeField]
        public bool hideHealthBar;
        [SerializeField]
        public OrbitObject _orbitObject;
        [SerializeField]
        public DefenseType _defenseType;
        /// <summary>
        /// InitializeHealth sets the base value; the HitPoints setter, Heal and AddHitPoints read
        /// the current Value.
        /// </summary>
        public ModifiableFloat MaxHitPoints = new ModifiableFloat();
        
        [SerializeField]
        public bool mirrorDamageToParent;
        
        public IDamageable DamageableElement => this;

        [SerializeField]
        public OnDestroyOptions onDestroyOptions;
        public DefenseType DefenseType => _defenseType;
        [SerializeField]
        public bool startsDestroyed;
        /// <summary>
        /// Once true, the HitPoints setter ignores every write and DestroyNow returns at once.
        /// </summary>
        public bool isDestroyed;
        public float _hitPoints;

        /// <summary>
        /// The setter raises InvulnurabilityChanged on every assignment, even when the value does
        /// not change; CalculateRawDamage returns zero while this is true.
        /// </summary>
        public bool IsInvulnerable
        {
            get => _isInvulnerable;
            set
            {
                _isInvulnerable = value;
                InvulnurabilityChanged?.Invoke(value);
            }
        }

        [SerializeField] 
        public bool _isInvulnerable;

        [SerializeField]
        [FormerlySerializedAs("pivotCentralPosition")]
        [FormerlySerializedAs("overridenAITargetingPosition")]
        public Transform centralPosition;
        public Vector3 CentralPosition => centralPosition.position;
        
        public StatTagCollection _stats;
        public StatTagCollection Stats => _stats;
        
        /// <summary>
        /// True only when a PhotonView exists and this client owns it; ownership gates death
        /// handling and the mirror-flag broadcast.
        /// </summary>
        public bool AmOwner => photonView && photonView.IsMine;

        public bool HideHealthBar
        {
            get => hideHealthBar;
            set => hideHealthBar = value;
        }

        public virtual void Awake()
        {
           
        }

        /// <summary>
        /// When the parent is already loaded, applies its stats onto this component's collection
        /// under the Parent source. The ParentLoaded event calls this too, for parents that load
        /// later.
        /// </summary>
        public virtual void OnParentStatsLoaded()
        {
            if (_orbitObject.IsParentLoaded)
            {
                _orbitObject.parentStars.Stats.Apply(_stats,ModifierSourceTag.Parent);
            }
        }

        /// <summary>
        /// Subscribing to ParentLoaded before RegisterStats lets a parent that loads later still
        /// reach OnParentStatsLoaded, while RegisterStats covers a parent that is already loaded.
        /// </summary>
        public virtual void OnEnable()
        {
            s_damagableList.Add(this);
            _orbitObject.ParentLoaded += OnParentStatsLoaded;
            RegisterStats();
        }

        public virtual void RegisterStats()
        {
            _orbitObject.RegisterStatCollection(Stats);
            OnParentStatsLoaded();
        }
        
        /// <summary>
        /// Reverses OnEnable: unregisters the stat collection, removes Parent-tagged modifiers from
        /// the parent's stats when both objects still exist, and leaves the static registry.
        /// </summary>
        public virtual void OnDisable()
        {
           _orbitObject.UnregisterStatCollection(Stats);
           if (_orbitObject && _orbitObject.parentStars)
           {
               _orbitObject.parentStars.Stats.RemoveSource(ModifierSourceTag.Parent);
           }
           s_damagableList.Remove(this);
        }
        
        public virtual void OnDestroy()
        {
            s_damagableList.Remove(this);
        }

        /// <summary>
        /// A Fixed value is returned as is; otherwise the result is gradientValue times the
        /// parent's MaxHitPoints, so 0.25 of a 400-HP parent gives 100. The gradient case needs
        /// parentStars to be set.
        /// </summary>
        public float ParentHealthAmount()
        {
            return onDestroyOptions.parentDamageAmount.valueType == FixedOrGradientValue.Type.Fixed ? onDestroyOptions.parentDamageAmount.fixedValue:
                onDestroyOptions.parentDamageAmount.gradientValue * _orbitObject.parentStars.MaxHitPoints;
        }

        /// <summary>
        /// Central write path for health; it does no clamping, so values can go below zero or above
        /// max unless the caller clamps.
        /// </summary>
        public float HitPoints
        {
            get => _hitPoints;
            set
            {
                // Writes are dropped after destruction, so no further change events or death
                // handling run.
                if (isDestroyed)
                {
                    return;
                }
                
                _hitPoints = value;
                HitPointsChanged?.Invoke(value, MaxHitPoints.Value);
               
                // Only the owner triggers death: it sends DestroyRemote to the master client and
                // also runs DestroyNow locally. DestroyNow's isDestroyed check stops repeat runs
                // once that flag is set.
                if (AmOwner && _hitPoints <= 0 && photonView)
                {
                    photonView.RPC(nameof(DestroyRemote),RpcTarget.MasterClient);
                    DestroyNow();
                }
            }
        }

        //Called locally (for non-destroyable AND destroyable)
        public void OnKilledSwapGameObjects()
        {
            // OnKilled listeners run first, then every DestroyableComponentEffect among the orbit
            // object's components gets ComponentKilled.
            OnKilled?.Invoke(this);
            
            foreach (var component in _orbitObject.components)
            {
                if (component is DestroyableComponentEffect destroyableComponentEffect)
                {
                    destroyableComponentEffect.ComponentKilled(this);
                }
            }

            if (onDestroyOptions.destroyWhenKilled)
            {
                Destroy(gameObject);
            }
            // Unity defers Destroy to the end of the frame, so SpawnVfx can still read
            // CentralPosition here.
            onDestroyOptions.SpawnVfx(this);
        }

        /// <summary>
        /// Follows the same rule as ParentHealthAmount: a gradient of 0.5 on a 1000-HP parent
        /// starts this part at 500.
        /// </summary>
        public float StartingMaxHitPoints => startingMaxHitPoints.valueType == FixedOrGradientValue.Type.Fixed ? startingMaxHitPoints.fixedValue : _orbitObject.parentStars.MaxHitPoints * startingMaxHitPoints.gradientValue;

        public float EstimatedHitPoints
        {
            get => estimatedHP;
            set => estimatedHP = value;
        }

        /// <summary>
        /// Kept beside the real value; network reads copy HitPoints into it.
        /// </summary>
        public float estimatedHP;

        public GameObject GameObject => gameObject;
        
        public float MaxHitPointsValue => MaxHitPoints.Value;

        public bool IsDestroyed => isDestroyed;

        public Transform Transform => centralPosition;

        /// <summary>
        /// On the owner, setting this forwards the new value to all other clients through
        /// SetMirrorDamageRemote; on any other client the change stays local.
        /// </summary>
        public bool MirrorDamageToParent
        {
            get => mirrorDamageToParent;
            set
            {
                mirrorDamageToParent = value;
                if (AmOwner)
                {
                    photonView.RPC(nameof(SetMirrorDamageRemote),RpcTarget.Others, mirrorDamageToParent);
                }
            }
        }

        /// <summary>
        /// Returns Unity's instance ID, not the PhotonView ID; TryGetDamagable looks components up
        /// by this value.
        /// </summary>
        public int GetViewID()
        {
            return GetInstanceID();
        }

        /// <summary>
        /// Subtracts through the HitPoints setter, so the destruction check and owner death
        /// handling apply. It then raises OnHit and ComponentHit on each effect among the orbit
        /// object's components, and these notifications run even when the setter ignored the write.
        /// </summary>
        public void ApplyRawDamage(float damageGiven, OrbitObject attacker)
        {
           HitPoints -= damageGiven;

           OnHit?.Invoke();
           foreach (var component in _orbitObject.components)
           {
               if (component is DestroyableComponentEffect destroyableComponentEffect)
               {
                   destroyableComponentEffect.ComponentHit();
               }
           }
        }

        //Applies damage and Informs everyone of the hit (calculates damage)
        public void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false) 
        {
            // HitPoints is not changed here. The possibly zeroed damage goes to every player's
            // damage receiver in the sector, with an impact computed from the unreduced damage.
            float finalDamage =  CalculateRawDamage(damage, source, damageType, point, rotation, friendlyFire);
            
            //Inform everyone of the hit
            foreach (var damageReceiver in _orbitObject.sector.AllPlayersDamageReceivers())
            {
                damageReceiver.InformOfHit(DamageableElement, finalDamage, source, CalculateImpact(damage), damageType, point, rotation, true);
            }
        }

        /// <summary>
        /// Returns zero when the part belongs to a spacecraft and
        /// GameSettingsManager.IsFriendlyFire rejects the source against it, and zero while
        /// invulnerable. Otherwise the damage comes back unchanged, so 30 in gives 30 out.
        /// </summary>
        public float CalculateRawDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
        {
            if (_orbitObject.sourceSpacecraft && !GameSettingsManager.IsFriendlyFire(source, _orbitObject.sourceSpacecraft))
            {
                return 0;
            }
            
            if (IsInvulnerable)
            {
                return 0;
            }
            
            return damage;
        }
        
        public void Heal(float healAmount, OrbitObject source)
        {
           // Caps at the maximum: with 90 of 100 HP, healing 25 gives 100. A destroyed part stays
           // as it is, because the setter ignores the write.
           HitPoints = Mathf.Min(HitPoints + healAmount, MaxHitPoints.Value);
        }

        public void Kill()
        {
            OnKilledSwapGameObjects();
        }

      

      
        // --- PHOTON NETWORKING ---
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // The owner writes HitPoints on each serialization. Receivers assign through the
            // setter, so HitPointsChanged fires on them while the death branch stays off because
            // they are not owner, and they copy the value into estimatedHP.
            if (stream.IsWriting)
            {
                stream.SendNext(HitPoints);
            }
            else
            {
                HitPoints = (float)stream.ReceiveNext();
                estimatedHP = HitPoints;
            }
        }

        /// <summary>
        /// RPC entry that the owner sends to the master client when health reaches zero.
        /// </summary>
        [PunRPC]
        public void DestroyRemote()
        {
            DestroyNow();
        }

        public void SpawnObjectInOrbitSpace(GameObject gameObjectToInstantiate, Vector3 spawnPosition, Quaternion spawnRotation)
        {
        }

        public GUIDUnion ContainerGuid
        {
            get
            {
                return assetGuid;
            }
            set
            {
                assetGuid = value;
            }
        }

        /// <summary>
        /// The max is set first, so the HitPointsChanged raised by the HitPoints write already
        /// reports the new maximum.
        /// </summary>
        public virtual void InitializeHealth()
        {
            MaxHitPoints.SetBaseValue(StartingMaxHitPoints);
            HitPoints = StartingMaxHitPoints;
        }

        // ---DESTRUCTION
        public void DestroyNow()
        {
            // Stops a second destruction coroutine from starting once the part is marked
            // destroyed.
            if (isDestroyed)
            {
                return;
            }

            CoroutineHelper.Current.RunCoroutine(DestroyCoroutine());
        }

        public OrbitObject GetParentObject()
        {
            return GetParentOrbitObject();
        }

        public SpaceCraft GetParentSpaceCraft()
        {
            return _orbitObject.sourceSpacecraft;
        }

        /// <summary>
        /// Adds, clamps into 0..max, then sends SyncDestroy with the destroyed flag and HP to other
        /// clients. For example, 80 + 50 with max 100 is stored as 130 and then 100, which raises
        /// HitPointsChanged twice; a drop to zero on the owner runs death handling at the first
        /// write.
        /// </summary>
        public void AddHitPoints(float hp)
        {
            HitPoints += hp;
            HitPoints = Mathf.Clamp(HitPoints, 0, MaxHitPointsValue);
            if (photonView)
            {
                photonView.RPC(nameof(SyncDestroy), RpcTarget.Others, isDestroyed, HitPoints);    
            }
        }

        public override string ToString()
        {
            return $"[DestroyableComponent] - ({GetViewID()})";
        }
    }
}
