/*
 * An item that can be carried, sits on space platforms and takes part in platform physics
 * simulation. Setting Carrier links both sides through MyCarryable and raises OnCarried or
 * OnDropped; while carried, Ship follows the carrier. When not carried, UpdateSector moves it and
 * its active child orbit objects to the closest sector. UpdateParenting finds the platform that
 * contains it, and SetPlatform manages the atmosphere update handle and recomputes the room. The
 * IsInSpace flag controls sector registration on enable and disable. The simulation members expose
 * the transform and rigidbody to the platform simulation.
 */
using SYSALIN.Space;
using Cinemachine;
using DG.Tweening;
using Gameplay.Atmosphere;
using Gameplay.Carryables;
using Gameplay.SpacePlatforms;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject : AbstractEnvironmentalObject, IOnPhotonViewOwnerChange, ISimulatedBody, IConnectedSimulationObject
    {
        /// <summary>
        /// How rare the item is, in rising order; item lists sort by it before cost.
        /// </summary>
        public enum EnemyRarity : byte
        {
            Common,
            Rare,
            Epic,
            Legendary,
            Special
        }

        [SerializeField] public EnemyRarity rarity;

        [SerializeField] public bool isPersistent = false;
        public ICarrier carrier;

        /// <summary>
        /// Starts with an empty handler, so invoking it never meets null.
        /// </summary>
        private Action<ICarrier> _onCarried = _ => { };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CarrierChangeIsInSpace(bool carrierInSpace)
        {
            SetInSpace(carrierInSpace);
        }

        public event Action<ICarrier> OnCarried
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add{
                // Removing first keeps each handler subscribed at most once.
                _onCarried -= value;
                _onCarried += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                _onCarried -= value;
            }
        }
        private Action<ICarrier> _onDropped = _ => { };
        public event Action<ICarrier> OnDropped
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                _onDropped -= value;
                _onDropped += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                _onDropped -= value;
            }
        }
        public AbstractEnvironmentalObject carrierObject;
        public Rigidbody rigidBody;
        public bool useCollision = false;

        public bool IsBeingSalvaged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public RepeatEventScheduler.RepeatEventHandle atmosphereUpdateHandle;
        public RoomPoint roomPoint = null;
        public Gameplay.Atmosphere.Room room = null;

        public Gameplay.SpacePlatforms.SpacePlatform _parentPlatform = null;

        public float AttributeCheckInterval;
        public bool IsBeingAttracted;
        public float FinalTractorMu;
        public bool firstFrameUpdated;
        public Rigidbody simulationRigidbody;
        public Action<Player> OwnerChange;

        public override PlayerControlledShip Ship{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The carrier's ship wins; with no carrier, or a carrier reporting no ship, it
                // falls back to the local player's ship.
                return carrier?.Ship ?? base.Ship;
            }
        }

        public virtual bool AllowSwapping => false;

        public ICarrier Carrier
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => carrier;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the same carrier again does nothing, so events only fire on real
                // changes.
                if(value == carrier) return;
                if(value != null)
                {
                    carrier = value;
                    // The back reference is set before CarryableObject is read and OnCarried is
                    // raised.
                    if (carrier != null)
                        carrier.MyCarryable = this;

                    carrierObject = carrier.CarryableObject;
                    _onCarried?.Invoke(carrier);
                }
                else
                {
                    // Dropping clears our side first, lets a tractor beam gun react, clears the
                    // carrier's back reference, then raises OnDropped with the old carrier.
                    ICarrier tempCarrier = carrier;
                    carrier = null;
                    if (tempCarrier is TractorBeamGun tb)
                    {
                        tb.OnCarryableReleased();
                    }
                    if(tempCarrier!=null)
                        tempCarrier.MyCarryable = null;
                    carrierObject = null;
                    _onDropped?.Invoke(tempCarrier);
                }
            }
        }

        public bool UseGravity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => rigidBody.useGravity;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => rigidBody.useGravity = value;
        }

        public SpacePlatform ParentPlatform => _parentPlatform;

        public virtual bool CanBeAttracted { get => true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDrawGizmos()
        {
            // Without a rigidbody of its own in children, it draws the carrier object's gizmos
            // instead.
            if (transform.GetComponentInChildren<Rigidbody>() == null)
                carrier?.CarryableObject.OnDrawGizmos();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetInSpace(bool isInSpace) {
            base.SetInSpace(isInSpace);
            // Runs after every in-space change, including those received over the network.
            UpdatePositionDown();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReleaseFromCarrier(){
            if (carrier != null)
            {
                // The carrier is notified before the link is cleared, so Dropped runs while the
                // link still exists.
                carrier.Dropped();
                Carrier = null;
            }
        }

        public bool IsBeingCarried => carrier!=null;

        public void UpdateSector()
        {
            if (Carrier == null)
            {
                // A homing object with a target player follows that player's sector; otherwise it
                // moves to the closest sector.
                if (IsHoming && _myTargetPlayer != null)
                {
                    SetSectorLocal(_myTargetPlayer.Sector);
                }
                else
                {
                    GameSessionSector closestSectorFor = GameSession.instance.GetClosestSectorFor(this);
                    if (Sector != closestSectorFor)
                    {
                        // Children, including inactive ones, are gathered before the move. An
                        // active child is re-sectored when its closest sector differs from its own
                        // sector and its sector matches this object's new one.
                        OrbitObject[] myChildren = GetComponentsInChildren<OrbitObject>(true);

                        SetSectorLocal(closestSectorFor);

                        for (int i = 0; i < myChildren.Length; i++)
                        {
                            OrbitObject child = myChildren[i];

                            if (child.isActiveAndEnabled)
                            {
                                GameSessionSector closestSector = GameSession.instance.GetClosestSectorFor(child);
                                if (child.Sector != closestSector && child.Sector == Sector)
                                    child.SetSectorLocal(closestSector);
                            }
                        }
                    }
                }
            }
        }

        public void UpdateParenting()
        {
            if (carrier == null)
            {
                // Switches to the platform containing the position, unless the current platform is
                // a moving one that still holds the point. Another moving platform containing it
                // always wins.
                SpacePlatform supposedPlatform = SpacePlatformsMaster.instance.FindPlatformContainingPoint(transform.position, Ship);

                if(!(SpacePlatformsMaster.instance.CurrentPlatform is MovingSpacePlatform)
                    || (supposedPlatform is MovingSpacePlatform && supposedPlatform != SpacePlatformsMaster.instance.CurrentPlatform))
                    SetPlatform(supposedPlatform);
                else
                {
                    if(!SpacePlatformsMaster.instance.CurrentPlatform.IsPointInPlatformBounds(transform.position))
                        SetPlatform(supposedPlatform);
                }
            }
        }

        public void SetPlatform(SpacePlatform platform, bool force = false) {
            
            // Do not update to a new platform for a carryable being simulated by a platform
            if (Carrier == null && SimulationPlatform != null)
                return;

            // The same platform while not carried changes nothing; a carried item runs the rest
            // again.
            if(platform == _parentPlatform && carrier == null)
                return;

            MovingSpacePlatform capturedPlatform = platform as MovingSpacePlatform;
            if(capturedPlatform != null) {
                // The carryable is registered with a moving platform.
                SpacePlatformsMaster.instance.RegisterCarryableOnPlatform(this, capturedPlatform);
            }
            
            // Moving to no platform or a static one stops the repeating atmosphere updates.
            if (carrier == null && (platform == null || !(platform is MovingSpacePlatform)) && RepeatEventScheduler.HasInstance) {
                RepeatEventScheduler.instance.RemoveRepeatingEvent(atmosphereUpdateHandle);
                atmosphereUpdateHandle = null;
            }
            
            
            ComputeRoom();

            // With force, the atmosphere data is refreshed at once in that same case of no carrier
            // and no moving platform.
            if(force && Carrier == null && (platform == null || !(platform is MovingSpacePlatform))) {      
                if (carrier == null && RepeatEventScheduler.HasInstance) {
                    UpdateAtmosphereData();
                }
            }
            // Assigned last, so the steps above still see the previous platform.
            _parentPlatform = platform;
        }

        public void UpdateAtmosphereData() {

            
            // While a platform simulates the item, the repeating update is dropped; the room is
            // only recomputed when the item is not carried.
            if (carrier == null && SimulationPlatform != null && RepeatEventScheduler.HasInstance) {
                RepeatEventScheduler.instance.RemoveRepeatingEvent(atmosphereUpdateHandle);
                atmosphereUpdateHandle = null;
            }

            if(carrier == null)
                ComputeRoom();
        }

        public override void OnDestroy() {
            // The scheduled atmosphere update is only removed while the scheduler still exists.
            if (RepeatEventScheduler.HasInstance) {
                RepeatEventScheduler.instance.RemoveRepeatingEvent(atmosphereUpdateHandle);
                atmosphereUpdateHandle = null;
            }
        }

        #region Photon

        public override void OnEnable()
        {
            // Registers with a sector only while in space.
            if (IsInSpace)
                GameSession.instance.RegisterToSector(this);
        }

        public override void OnDisable()
        {
            // The null-conditional covers a GameSession that is already gone when this is
            // disabled.
            if (IsInSpace)
                GameSession.instance?.DeregisterFromSector(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnOwnerChange(Player newOwner, Player previousOwner)
        {
            OwnerChange?.Invoke(newOwner);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                stream.SendNext(IsInSpace);
            }
            else
            {
                // Goes through the overridden SetInSpace, so receivers also run
                // UpdatePositionDown.
                SetInSpace((bool) stream.ReceiveNext());
            }
        }
        #endregion

        #region Simulation

        public ISimulatedCollisionListener[] CollisionListeners { get; set; }

        public bool IsBeingSimulated { get; set; }

        public MovingSpacePlatform SimulationPlatform { get; set; }

        public Rigidbody SimulationRigidbody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => simulationRigidbody;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => simulationRigidbody = value;
        }

        /// <summary>
        /// Both MainRigidbody and Rigidbody return rigidBody, not simulationRigidbody.
        /// </summary>
        public Rigidbody MainRigidbody => rigidBody;

        public Vector3 LocalPosition
        {
            get => transform.localPosition;
            set => transform.localPosition = value;
        }

        public Quaternion LocalRotation
        {
            get => transform.localRotation;
            set => transform.localRotation = value;
        }

        public Vector3 Position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion Rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        public Rigidbody Rigidbody => rigidBody;

        public Vector3 Velocity
        {
            get => rigidBody.velocity;
            set => rigidBody.velocity = value;
        }

        public Vector3 AngularVelocity
        {
            get => rigidBody.angularVelocity;
            set => rigidBody.angularVelocity = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddForce(Vector3 force)
        {
            // Forwards to rigidBody with Unity's default ForceMode.Force.
            rigidBody.AddForce(force);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddForce(Vector3 force, ForceMode mode)
        {
            rigidBody.AddForce(force, mode);
        }

        public PhysicsScene SimulationScene { get; set; }

        public GameObject ConnectedObject { get; set; }

        #endregion
    }
}
