using System;
using Gameplay.Atmosphere;
using Gameplay.Carryables;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// What carriers, sockets, platforms and factories ask of a carryable: its collider, its
    /// carrier on the network, dropping, gravity, homing and the room it lies in.
    /// </summary>
    public partial class CarryableObject
    {
        /// <summary>
        /// Every collider on the object and its children, inactive ones included.
        /// </summary>
        public Collider[] colliders => GetComponentsInChildren<Collider>(true);

        /// <summary>
        /// Makes the physics ignore (or again honour) contacts between each of the object's own
        /// colliders and each of the given ones; a collider is never paired with itself.
        /// </summary>
        public void IgnorePhysicsCollision(Collider[] others, bool ignore)
        {
            if (others == null)
            {
                return;
            }

            foreach (var own in colliders)
            {
                foreach (var other in others)
                {
                    if (own != null && other != null && own != other)
                    {
                        UnityEngine.Physics.IgnoreCollision(own, other, ignore);
                    }
                }
            }
        }

        /// <summary>
        /// The collider that touches the world while the object is carried; the first one on the
        /// object unless set.
        /// </summary>
        [SerializeField] public Collider carryCollider;

        /// <summary>
        /// True while the object flies towards <see cref="_myTargetPlayer"/>.
        /// </summary>
        [NonSerialized] public bool IsHoming;
        [NonSerialized] public OrbitObject _myTargetPlayer;

        /// <summary>
        /// The carrier that holds this object as its network payload.
        /// </summary>
        [NonSerialized] public ICarrierComponent NetworkedCarrier;

        /// <summary>
        /// The item this carryable is, as the fabricator knows it.
        /// </summary>
        [SerializeField] public CrewableItemDefinition itemData;

        public CrewableItemDefinition ItemData => itemData;

        /// <summary>
        /// A reference to the asset this carryable was made from.
        /// </summary>
        public ResourceAssetRef SourceObject => new CloneStarObjectRef { guid = ContainerGuid };

        /// <summary>
        /// True while a placement of the object is being worked out, and once it has been placed.
        /// </summary>
        [NonSerialized] public bool IsPlacementProcessing;
        [NonSerialized] public bool IsPlaced;

        private Action<CarryableObject> _entityDestroyed;

        /// <summary>
        /// Raised with this object when it is destroyed.
        /// </summary>
        public event Action<CarryableObject> EntityDestroyed
        {
            add
            {
                _entityDestroyed -= value;
                _entityDestroyed += value;
            }
            remove => _entityDestroyed -= value;
        }

        /// <summary>
        /// The object's name as the ship's systems read it; docks recognise items by it.
        /// </summary>
        public string carryableName => name;

        /// <summary>
        /// A locked object stays where it is: attractors skip it and docks do not count it as
        /// their payload.
        /// </summary>
        [NonSerialized] public bool IsLocked;

        private CarryableManipulation _manipulation;

        /// <summary>
        /// Whether a client is working on the object at the moment.
        /// </summary>
        public CarryableManipulation Manipulation => _manipulation ??= new CarryableManipulation();

        private CarryablePickup _pickup;

        /// <summary>
        /// The object's pickup; players click the object itself.
        /// </summary>
        public CarryablePickup pickup => _pickup ??= new CarryablePickup(gameObject);

        public CarryableObject objRef => this;

        public Collider CarryCollider
        {
            get
            {
                if (carryCollider == null) carryCollider = GetComponentInChildren<Collider>();
                return carryCollider;
            }
        }

        public override void TriggerDestroyEffects()
        {
            NotifyTryToDestroy();
            _entityDestroyed?.Invoke(this);
            base.TriggerDestroyEffects();
        }

        /// <summary>
        /// Attaches the object to <paramref name="holder"/> as its payload, without the placing
        /// step a player's insert goes through.
        /// </summary>
        public void PlaceCarryableWithoutBeginPlace(ICarrierComponent holder)
        {
            NetworkedCarrier = holder;
            if (holder is ICarrier carrierHolder)
            {
                Carrier = carrierHolder;
            }
        }

        /// <summary>
        /// Lets go of the object at <paramref name="position"/>, facing <paramref name="rotation"/>.
        /// </summary>
        public void Drop(Vector3 position, Quaternion rotation)
        {
            ReleaseFromCarrier();
            transform.SetPositionAndRotation(position, rotation);
            if (rigidBody != null)
            {
                rigidBody.velocity = Vector3.zero;
                rigidBody.WakeUp();
            }
        }

        /// <summary>
        /// Turns gravity on the object on or off, as the platform's gravity field asks.
        /// </summary>
        public void RequestGravityState<TLayers>(bool gravityOn, TLayers gravityLayers)
        {
            if (rigidBody != null)
            {
                UseGravity = gravityOn;
            }
        }

        /// <summary>
        /// Wakes the body after a change of space or gravity, so it settles where it now falls.
        /// </summary>
        public void UpdatePositionDown()
        {
            if (rigidBody != null)
            {
                rigidBody.WakeUp();
            }
        }

        /// <summary>
        /// Finds the room the object lies in, through its room point or its position.
        /// </summary>
        public void ComputeRoom()
        {
            room = null;
            var point = roomPoint != null ? roomPoint.transform.position : transform.position;
            foreach (var collection in RoomCollection.s_roomCollections)
            {
                var found = collection != null ? collection.FindRoomAtPoint(point) : null;
                if (found != null)
                {
                    room = found;
                    return;
                }
            }
        }
    }
}
