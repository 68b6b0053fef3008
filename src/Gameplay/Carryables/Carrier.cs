/*
 * Holds at most one carryable object per carrier and keeps that state in step across Photon
 * clients. Insert, release and eject calls go to a CarrierCarryableHandler made in Awake, which
 * acts at once on the master client and otherwise asks the master by event. Each serialization
 * write sends the payload's PhotonView id. Reading clients rebuild networkedPayload from it, call
 * PlaceCarryableWithoutBeginPlace and briefly force the object's collider to be a trigger.
 * Ownership transfers of this view reach the handler through OwnerChange, and a held object's
 * EntityDestroyed event calls OnPayloadDestroyed, which releases only on the master.
 */
using System;
using System.Collections;
using SYSALIN.Game;
using SYSALIN.Objects;
using SYSALIN.Space;
using Gameplay.Carryables;
using JetBrains.Annotations;
using Photon.Pun;
using Photon.Realtime;
using RSG;
using RSG.Exceptions;
using UnityEngine;
using Debug = SYSALIN.Debug;
using Random = System.Random;

namespace Gameplay.Carryables
{
	/// <summary>
	/// Rejection reason for refused inserts; the handler also uses it when the master declines a
	/// client's insert request.
	/// </summary>
	public class SocketAlreadyOccupiedException : PromiseException
	{
		public SocketAlreadyOccupiedException(string message) : base(message)
		{
		}
	}

	public partial class Carrier : MonoBehaviourPunCallbacks, IPunOwnershipCallbacks, IPunObservable, ICarrierComponent, IOnPhotonViewOwnerChange
	{
		private Action<ICarrier, CarryableObject, ICarrier>
			onObjectAcquired;

		[SerializeField] public Transform subContainer;
		public ICarrier owner;

		/// <summary>
		/// Local view of the held object: set by inserts on the master, and on other clients by
		/// deserialization or by CarryableOwnerChange copying networkedPayload.
		/// </summary>
		public CarryableObject payload;

		/// <summary>
		/// Last object received from the serialized stream; a received -1 clears it but leaves
		/// payload as it is.
		/// </summary>
		public CarryableObject networkedPayload;

		public event
			Action<ICarrier, CarryableObject, ICarrier>
			OnAcquireCarryable
		{
			add => onObjectAcquired += value;
			remove => onObjectAcquired -= value;
		}

		public Action<Player> OwnerChange { get; set; }
		public Action<CarryableObject> PayloadChanged { get; set; }

		/// <summary>
		/// While true, every write sends -1, so readers see no payload whatever this side holds.
		/// </summary>
		[NonSerialized] public bool OverrideSentPayloadToNull;

		/// <summary>
		/// Like OverrideSentPayloadToNull but for one write: the next write sends -1 and clears
		/// this flag.
		/// </summary>
		[NonSerialized] public bool OverrideSentPayloadToNullOneshot;

		private Action<ICarrier, CarryableObject> onObjectReleased;

		public IPromise TryInsertCarryable(CarryableObject carryable)
		{
			return carryableHandler.TryInsertCarryable(carryable);
		}

		public IPromise TryReleaseCarryable()
		{
			return carryableHandler.TryReleaseCarryable();
		}
		
		public IPromise TryEjectCarryable(Vector3 velocity)
		{
			return carryableHandler.TryEjectCarryable(velocity);
		}

		/// <summary>
		/// Accepts any carryable; the handler consults this only when it has no ReferenceSocket.
		/// </summary>
		public bool DoesAccept(CarryableObject carryable)
		{
			return true;
		}

		public event Action<ICarrier, CarryableObject> OnRemoveCarryable
		{
			add => onObjectReleased += value;
			remove => onObjectReleased -= value;
		}

		public ICarrier Owner
		{
			get => owner;
			set => owner = value;
		}

		[CanBeNull]
		public CarryableObject NetworkedPayload => networkedPayload;

		[CanBeNull]
		public CarryableObject Payload
		{
			get => payload;
			// Assigning runs the handler's insert instead of setting the field, so on a non-master
			// client it only sends a request and payload does not change here; the returned
			// promise is dropped.
			set => SetPayload(value);
		}

		public CarrierCarryableHandler CarryableHandler => carryableHandler;


		// Carryable should be set to child of this transform
		// Physics for carryable needs to be removed. Kinematic should be set true. IsTrigger should be set to true for all colliders. 
		public Transform SubContainer
		{
			get => subContainer;
			set => subContainer = value;
		}

		public CarrierCarryableHandler carryableHandler;

		/// <summary>
		/// The handler must exist before OwnerChange subscribes to it. Its photonView is not set
		/// here, and until it is, the handler ignores every event and AmOwner is false.
		/// </summary>
		public void Awake()
		{
			carryableHandler = new CarrierCarryableHandler();
			carryableHandler.carrier = this;
			OwnerChange += carryableHandler.CarryableOwnerChange;
		}

		/// <summary>
		/// Whichever of payload or networkedPayload is set is handled as destroyed, so the master
		/// releases it; the hook is removed before the handler leaves Photon's callback targets.
		/// </summary>
		public void OnDestroy()
		{
			if (payload != null)
			{
				OnPayloadDestroyed(payload.objRef);
				payload.EntityDestroyed -= OnPayloadDestroyed;
			}
			else if (networkedPayload != null)
			{
				OnPayloadDestroyed(networkedPayload.objRef);
				networkedPayload.EntityDestroyed -= OnPayloadDestroyed;
			}

			carryableHandler.Dispose();
		}

		public void Start()
		{
		}


		public void OnOwnershipRequest(PhotonView targetView, Player requestingPlayer)
		{
		}

		/// <summary>
		/// Ownership callbacks arrive for every view, so only transfers of this carrier's own view
		/// reach OwnerChange.
		/// </summary>
		public void OnOwnershipTransfered(PhotonView targetView, Player previousOwner)
		{
			if (targetView != photonView)
			{
				return;
			}

			OwnerChange?.Invoke(targetView.Owner);
		}

		public void OnOwnershipTransferFailed(PhotonView targetView, Player senderOfFailedRequest)
		{
		}

		// We use Photon based serialization to make sure each client has the exact same information about each carrier. 
		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			// Each write sends exactly one int, the payload's ViewID or -1, and each read takes
			// exactly one, which keeps writer and reader aligned.
			if (stream.IsWriting)
			{
				if (OverrideSentPayloadToNullOneshot)
				{
					OverrideSentPayloadToNullOneshot = false;
					stream.SendNext(-1);
				}
				else if (OverrideSentPayloadToNull)
				{
					stream.SendNext(-1);
				}
				else
				{
					if (payload != null)
					{
						stream.SendNext(payload.photonView.ViewID);
					}
					else
					{
						stream.SendNext(-1);
					}
				}
			}
			else
			{
				// Example: receiving 1001 while networkedPayload already has view 1001 changes
				// nothing; a different id swaps the payload; -1 only drops networkedPayload.
				int objectId = ((int) stream.ReceiveNext());
				if (objectId == -1)
				{
					if (networkedPayload != null)
					{
						networkedPayload.EntityDestroyed -= OnPayloadDestroyed;
					}

					networkedPayload = null;
				}
				else
				{
					var photonView = PhotonView.Find(objectId);
					if (photonView == null)
					{
						Debug.Log("deserialization failed for EntityId " + objectId + " : Couldnt find PhotonView.");
					}
					else
					{
						var receivedPayload = photonView.GetComponent<CarryableObject>();

						if (receivedPayload == null)
						{
							Debug.Log("deserialization failed: component is null on view: " + photonView);
						}
						else if (receivedPayload != networkedPayload)
						{
							// Only a change is applied, so the same id arriving every tick neither
							// re-places the object nor adds another EntityDestroyed handler.
							receivedPayload.PlaceCarryableWithoutBeginPlace(this);
							networkedPayload = receivedPayload;
							receivedPayload.EntityDestroyed += OnPayloadDestroyed;
							payload = receivedPayload;
							PayloadChanged?.Invoke(receivedPayload);
							// Keeps the collider a trigger for a moment after the object is
							// placed.
							StartCoroutine(DelayedAdjust(receivedPayload));
						}
					}
				}
			}
		}

		public void SetPayload(CarryableObject carryable)
		{
			carryableHandler.TryInsertCarryable(carryable);
		}

		// The object whose collider an adjust holds as a trigger, and its value from before.
		private CarryableObject adjustingCarryable;
		private bool adjustingPreviousValue;

		public IEnumerator DelayedAdjust(CarryableObject carryable)
		{
			// Reads from payload, not the argument; the caller sets payload to the same object
			// first. While an earlier adjust still holds the same object, its value from before
			// is kept instead of the forced trigger.
			bool previousValue = carryable == adjustingCarryable ? adjustingPreviousValue : payload.CarryCollider.isTrigger;
			adjustingCarryable = carryable;
			adjustingPreviousValue = previousValue;

			carryable.CarryCollider.ChangeIsTrigger(true);

			
			// After 0.1 s the collider goes back to its earlier trigger state, unless the object
			// was destroyed in the meantime.
			yield return new WaitForSeconds(.1f);
			if (carryable != null)
			{
				carryable.CarryCollider.ChangeIsTrigger(previousValue);
				Debug.Log("adjusting3 "+carryable);
			}
			// Cleared only if the stored object is still this one.
			if (adjustingCarryable == carryable)
				adjustingCarryable = null;
		}

		// from OrbitObject
		public void OnPayloadDestroyed(OrbitObject obj)
		{
			// Only the master releases the payload; on other clients this does nothing.
			if (PhotonNetwork.IsMasterClient)
			{
				ReleaseCarryable();
			}
		}



		/// <summary>
		/// Clears both views of the payload without any network message or event.
		/// </summary>
		public void ClearPayload()
		{
			networkedPayload = null;
			payload = null;
		}

		public void ReleaseCarryable()
		{
			TryReleaseCarryable();
		}

		public void EjectCarryable(Vector3 velocity)
		{
			TryEjectCarryable(velocity);
		}

		/// <summary>
		/// False while the handler has no photonView.
		/// </summary>
		public bool AmOwner => carryableHandler.photonView != null && carryableHandler.photonView.IsMine;

		/// <summary>
		/// After one second the collider is switched back on, but only if the object still exists
		/// and still reports the same carrier, so a payload handed on meanwhile is left alone.
		/// </summary>
		public IEnumerator DelayedReenableCollisions(CarryableObject payload, ICarrier carrier)
		{
			yield return new WaitForSeconds(1);
			if (payload != null && payload.Carrier == carrier)
			{
				payload.CarryCollider.enabled = true;
			}
		}

		/// <summary>
		/// Sets the field only, skipping the handler's checks and PayloadChanged, unlike the
		/// Payload setter.
		/// </summary>
		public void SetPayLoadInternal(CarryableObject carryable)
		{
			payload = carryable;
		}

		public void OnOwnerChange(Player newOwner, Player previousOwner)
		{
		}
	}
}
