using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Space.SpaceObjects.Weapons;
using Cinemachine;
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using Gameplay.Damage;
using UnityEngine.Serialization;
using UnityEngine.VFX;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios.Actions;
using Photon.Pun;
using Photon.Realtime;
using BufferedEvents.Impacts;
using Opsive.Shared.Events;
using EventHandler = Opsive.Shared.Events.EventHandler;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace SYSALIN.Space
{
    public partial class LegacyWeaponProjectile : SpaceCraft, IProjectile
    {
        public event Action OnHitExplode;

        [SerializeField] public float maxRange;
        [SerializeField] public float maxFlyTime;
        [SerializeField, FormerlySerializedAs("DamageType")] public DamageType damageType;
        [SerializeField] public float damage;
        [SerializeField] public bool doExplosiveDamage;
        [SerializeField] public AnimationCurve explosiveFalloff;
        [SerializeField] public float explosiveDamage;
        [SerializeField] public float explosiveRadius;
        [FormerlySerializedAs("canPointDefenseTarget")] public bool pointDefenseTargetable = true;
        [SerializeField] public bool clientsSimulatePhysics;
        [SerializeField] public ImpactSize ImpactSize;

        public Rigidbody _body;
        public Vector3 _launchPosition;
        public float _launchTimestamp;
        public float _targetVelocity;
        public Player _playerWhoFired;

        public SpaceCraft _owner = null;

        public override Vector3 AngularVelocity { get => Vector3.zero; set { } }

        public SpaceCraft Owner
        {
            get { return _owner; }
            set
            {
                if (value)
                {
                    if (value == this)
                        Debug.LogWarning("Assigning oneself as a parent to OrbitObject. This is " +
                        "unnecessary and may cause a infinite recursion. Make sure you're not assigning" +
                        " the parent your local parent object.");

                    _owner = value;
                }
                else
                    _owner = null;
            }
        }

        public virtual bool PointDefenseTargetable { get => pointDefenseTargetable; set => pointDefenseTargetable = value; }

        public override Vector3 Velocity { get => _velocity; set => _velocity = value; }

        public Rigidbody Body
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _body;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Launch(SpaceCraft owner, Player player)
        {
            Owner = owner;
            _playerWhoFired = player;
            _launchPosition = transform.position;
            _launchTimestamp = Time.time;
            // The client that launches projectiles times their flight (FixedUpdate).
            PlayerNetAvatar.AvatarType = GetType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CollisionStartSpatialObject(IOrbitObject spatialObject, Collider col)
        {
            if (spatialObject.GetId() == Owner.GetId())
                return;

            switch (spatialObject)
            {
                case SpaceCraft sc:
                    ApplyExplosiveDamage();
                    ApplyDamage(sc, sc._collider.transform.position,
                        sc._collider.transform.rotation, damageType);
                    ProjectileHit(sc);
                    break;
                case Asteroid asteroid:
                    ApplyExplosiveDamage();

                    asteroid.GameSessionManager.InformOfAsteroidHit(asteroid,
                        TryGetComponent(out ISpaceCraft ship)
                        ? ship.PlayerController
                        : null, damage);

                    // *impact at position on the asteroid, pass it through with the site
                    // of impact.
                    ProjectileHit(asteroid, asteroid.transform.position);
                    break;
                default:
                    if (GameplayUtils.IsPredictedLocal(this))
                        OrbitzProgressionProvider.PlayerTriggerBundle.TriggerEvent(
                            "DestroySignalJammerBundle", spatialObject.GetId());

                    ProjectileHit(spatialObject);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void KilledTargetLocal()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void ProjectileHitsObject(int hitObjViewId, int damageTypeIndex)
        {
            // *important: Apply explosive damage before regular damage if you anticipate
            // that the regular damage will cause the OrbitObject to be destroyed. otherwise
            // the raycast about to be explained may return null due to the damaged
            // object now being destroyed.
            ApplyExplosiveDamage();

            var objSc = sector.GetOrbitObjectById(hitObjViewId);
            var hitObj = objSc as IDamageReceiver;
            if (hitObj != null && (DamageType)damageTypeIndex != DamageType.Void)
            {
                if (objSc.IsMine)
                {
                    if (transform.parent != null)
                    {
                        var parent = transform.parent.GetComponent<SpaceCraft>();
                        if (parent)
                        {
                            Destroyable.lastDamagingPlayer = parent.NetPlayer;
                        }
                    }
                }

                // Target is a child of the OrbitObject
                if (((OrbitObject)hitObj).ParentOrbitObject != null)
                {
                    hitObj.ReceiveDamage((IDamageSource)sector.GetOrbitObjectById(_owner.OwnerObjectId),
                        gameObject,
                        gameObject.layer,
                        ((OrbitObject)hitObj).ParentOrbitObject._collider.transform.position,
                        ((OrbitObject)hitObj).ParentOrbitObject._collider.transform.rotation);
                }
                else
                {
                    var dmgVal = damage;
                    if (gameObject.layer != 12) // 12 == Shield.
                    {
                        var health = ((SpaceCraft)hitObj).GetHealth();
                        health -= ((SpaceCraft)hitObj).GetShields();

                        if (health - dmgVal < 0.0f)
                        {
                            var dmgHandler = _owner.GetOrbitObject();
                            if (dmgHandler != null)
                            {
                                dmgHandler.Killed++;
                            }
                        }
                        else
                        {
                            var dmgHandler = _owner.GetOrbitObject();
                            if (dmgHandler != null)
                            {
                                dmgHandler.Offensive += (int)dmgVal;
                            }
                        }
                    }

                    
                    hitObj.ReceiveDamage((IDamageSource)sector.GetOrbitObjectById(_owner.OwnerObjectId),
                        gameObject,
                        gameObject.layer,
                        transform.position,
                        transform.rotation);
                }
            }

            ProjectileHit(objSc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void Explode()
        {
            EventHandler.ExecuteEvent(sector.GetOrbitObjectById(this.GetOrbitObjectId()),
                "OnSpaceObjectDestroyed", this, sector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FixedUpdate()
        {
            if (PlayerNetAvatar.IsMyAvatarType(typeof(IProjectile)) && isActiveAndEnabled)
            {
                // destroys projectiles that have been flying for longer than their specified lifetime.
                // ensuring projectiles do not continue indefinitely in the game world.
                if (maxFlyTime > 0 && Time.time >= _launchTimestamp + maxFlyTime)
                    PhotonNetwork.Destroy(GetView());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDrawGizmos()
        {
#if UNITY_EDITOR
            Gizmos.color = Color.red;
            var forward = transform.rotation * new Vector3(0f, 0f, 1f);

            var dist = (_body.position - _launchPosition).magnitude;

            Gizmos.DrawLine(_launchPosition, transform.position);
            Gizmos.DrawRay(transform.position, forward * 20f);

            Gizmos.color = Color.cyan;
            var hits = Physics.RaycastAll(transform.position, forward, 20f);
            for (var i = 0; i < hits.Length; ++i)
            {
                var hit = hits[i];

                Gizmos.DrawLine(transform.position, hit.point);
            }

            Handles.Label(_body.position - Vector3.up * 5f,
                $"DIST: {dist}/{maxRange}\nTO TARGET: {_targetVelocity}");

            Gizmos.color = Color.white;
#endif
        }
    }
}
