using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using SYSALIN.Space;
using Gameplay.SpacePlatforms;
using ResourceAssets;
using RSG;
using UnityEngine;
using System;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Scanning;
using SYSALIN.Objects;
using SYSALIN.Space.SpaceObjects;
using Photon.Pun;
using SYSALIN.Ship.Modules.Weapons;
using Photon.Realtime;
using FMODUnity;

namespace Gameplay.Carryables
{
	/// <summary>
	/// The local payload and the networked payload are exposed separately.
	/// </summary>
	public interface ICarrierComponent
	{
		public CarryableObject Payload { get; }
		public CarryableObject NetworkedPayload { get; }

		/// <summary>
		/// SetPayload and ClearPayload set or clear the payload.
		/// </summary>
		public void SetPayload(CarryableObject payload);
		public void ClearPayload();
		public void ReleaseCarryable();
		/// <summary>
		/// Ejection takes an explicit velocity.
		/// </summary>
		public void EjectCarryable(Vector3 velocity);
		public bool AmOwner { get; }
		/// <summary>
		/// A settable delegate, not an event, so assigning it replaces any earlier handler.
		/// </summary>
		public Action<Player> OwnerChange { get; set; }

		public event Action<ICarrier, CarryableObject> OnRemoveCarryable;
		/// <summary>
		/// The last parameter is another carrier involved in the acquisition.
		/// </summary>
		public event Action<ICarrier, CarryableObject, ICarrier> OnAcquireCarryable;
		/// <summary>
		/// Check before inserting a carryable.
		/// </summary>
		bool DoesAccept(CarryableObject carryable);

		/// <summary>
		/// The photon view that identifies this carrier on the network.
		/// </summary>
		public PhotonView ObjRef => this is Component component ? component.GetComponent<PhotonView>() : null;

		/// <summary>
		/// The carrier that holds this component; itself when it is one.
		/// </summary>
		public ICarrier SelfCarrier => this as ICarrier;

		/// <summary>
		/// Raised with the new payload when it changes; components that keep no payload of their
		/// own have none.
		/// </summary>
		public Action<CarryableObject> PayloadChanged { get => null; set { } }

		/// <summary>
		/// Stores the payload without the insert handshake. A component that keeps its payload in
		/// a wrapped carrier stores nothing itself.
		/// </summary>
		public void SetPayLoadInternal(CarryableObject carryable)
		{
		}
	}

	/// <summary>
	/// Adds promise-based insert, release and eject methods to the carrier component.
	/// </summary>
	public interface ICarrier : IEnvironmentalObject, ICarrierComponent
	{
		SpacePlatform Platform { get; }
		SpacePlatform ZonedPlatform { get; }

		/// <summary>
		/// Returns a promise, so the caller learns the outcome after it resolves.
		/// </summary>
		IPromise TryInsertCarryable(CarryableObject carryable);
		IPromise TryReleaseCarryable();
		IPromise TryEjectCarryable(Vector3 velocity);
		CarrierCarryableHandler CarryableHandler { get; }

		/// <summary>
		/// The carryable this carrier holds; setting it is done through inserting.
		/// </summary>
		public CarryableObject MyCarryable { get => Payload; set { } }

		/// <summary>
		/// The carryable this carrier is itself part of, if any.
		/// </summary>
		public CarryableObject CarryableObject => this is Component component ? component.GetComponentInParent<CarryableObject>() : null;

		/// <summary>
		/// The component that carries: the carrier itself.
		/// </summary>
		public Component Owner => this as Component;

		/// <summary>
		/// The carryables held: the payload, if any.
		/// </summary>
		public System.Collections.Generic.List<CarryableObject> Carryables =>
			Payload != null ? new System.Collections.Generic.List<CarryableObject> { Payload } : new System.Collections.Generic.List<CarryableObject>();

		/// <summary>
		/// Told by the payload when it leaves the carrier; the payload is forgotten.
		/// </summary>
		public void Dropped()
		{
			ClearPayload();
		}
	}
}
