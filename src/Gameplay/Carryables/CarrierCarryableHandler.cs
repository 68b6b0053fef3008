/*
 * Carries out insert, release and eject for one carrier. On the master client each operation
 * applies at once and returns a resolved promise; elsewhere the promise is stored, a request event
 * goes to the master, and the promise waits. The master checks that the sender can act physically,
 * replies with CarryableRequestResponse to that sender only, and applies the change. The reply, or
 * a completion event, then settles the stored promise. Events are ignored while photonView is
 * unset or when they name another carrier's view id.
 */
using System;
using SYSALIN.Objects;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using RSG;
using UnityEngine;
using Debug = SYSALIN.Debug;

namespace Gameplay.Carryables
{
	public partial class CarrierCarryableHandler : IOnEventCallback, IDisposable
	{
		public PhotonView photonView;
		public ICarrierComponent carrier;

		/// <summary>
		/// Object of the pending client-side insert, named in the refusal message and cleared by
		/// CarryableInserted.
		/// </summary>
		public CarryableObject insertingCarryable;
		/// <summary>
		/// One pending promise per operation; a new request from a non-master client replaces the
		/// stored one.
		/// </summary>
		public Promise carryableInsertPromise;
		public Promise carryableReleasePromise;
		public Promise carryableEjectPromise;

		public void Dispose()
		{
			PhotonNetwork.RemoveCallbackTarget(this);
		}
		
		public IPromise TryInsertCarryable(CarryableObject carryable)
		{
			var promise = new Promise();
			if (PhotonNetwork.IsMasterClient)
			{
				var socket = ReferenceSocket;
				// With a ReferenceSocket, a full socket or one that refuses the object rejects;
				// without one, the carrier's DoesAccept decides. Example: a socket whose IsFull is
				// true rejects even an accepted object.
				if (socket != null ? socket.IsFull || !socket.DoesAccept(carryable) : !carrier.DoesAccept(carryable))
				{
					promise.Reject(new SocketAlreadyOccupiedException("Carrier refused carryable: " + carryable));
					return promise;
				}
				// Payload, then the object's networked carrier, then the promise, then
				// PayloadChanged and the acquire notice, in that order.
				carrier.SetPayLoadInternal(carryable);
				carryable.NetworkedCarrier = carrier;
				promise.Resolve();
				carrier.PayloadChanged?.Invoke(carryable);
				(carrier as Carrier)?.NotifyAcquired(carryable);
			}
			else
			{
				// The promise is settled later in OnEvent, when the master's reply for this
				// carrier arrives.
				insertingCarryable = carryable;
				carryableInsertPromise = promise;
				applicationNetwork.SendToMaster(EventCodes.CarryableInsertRequest, PhotonNetwork.LocalPlayer.ActorNumber, carrier.ObjRef.ViewID);
			}
			return promise;
		}

		public IPromise TryReleaseCarryable()
		{
			var promise = new Promise();
			// On the master the release applies at once and the promise always resolves.
			if (PhotonNetwork.IsMasterClient)
			{
				ApplyRelease();
				promise.Resolve();
			}
			else
			{
				carryableReleasePromise = promise;
				applicationNetwork.SendToMaster(EventCodes.CarryableReleaseRequest, PhotonNetwork.LocalPlayer.ActorNumber, carrier.ObjRef.ViewID);
			}
			return promise;
		}
		
		public IPromise TryEjectCarryable(Vector3 velocity)
		{	
			var promise = new Promise();
			if (PhotonNetwork.IsMasterClient)
			{
				ApplyEjection(velocity);
				promise.Resolve();
			}
			else
			{
				// Kept until EjectCarryableResponse settles it from the master's reply.
				carryableEjectPromise = promise;
				// Eject sends the actor number at index 0, the carrier id at index 1 and velocity
				// at index 2, matching the host-side handler.
				object[] param = new object[] {PhotonNetwork.LocalPlayer.ActorNumber, carrier.ObjRef.ViewID, velocity };
				PhotonNetwork.RaiseEvent(EventCodes.CarryableEjectRequest, param,
					new RaiseEventOptions { Receivers = ReceiverGroup.MasterClient }, SendOptions.SendReliable);
			}
			return promise;
		}

		/// <summary>
		/// Photon hands every event to every callback target, so each case first compares the
		/// carrier id in the data with this carrier's view id.
		/// </summary>
		public void OnEvent(EventData photonEvent)
		{
			switch (photonEvent.Code)
			{
				case EventCodes.CarryableInsertRequest:
				{
					// Requests take the requester from photonEvent.Sender rather than from index 0
					// of the data.
					object[] objects = (object[]) photonEvent.CustomData;
					int sender = photonEvent.Sender;
					int carrierId = (int) objects[1];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					if (GameManager.GetPlayer(sender, out var player))
					{
						// The reply goes out before the insert is applied; if OnCanAct's promise
						// rejects, the error is logged and false is sent.
						player.OnCanAct(CanPerformFlag.Physical).Done(() =>
						{
							SendRequestResponse(sender, carrierId, ResponseType.Insert, true);
							ApplyInsert();
						}, (e) =>
						{
							Debug.LogError(e);
							SendRequestResponse(sender, carrierId, ResponseType.Insert, false);
						});
					}
					else
					{
						SendRequestResponse(sender, carrierId, ResponseType.Insert, false);
						Debug.LogError("InsertRequest sender was not found: " + sender);
					}
					break;
				}
				// Replies carry sender, carrier id and success at indexes 0 to 2; only the success
				// flag is used.
				case EventCodes.CarryableInsertRequestResponse:
				{
					object[] objects = (object[]) photonEvent.CustomData;
					int sender = (int) objects[0];
					int carrierId = (int) objects[1];
					bool success = (bool) objects[2];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					InsertCarryableResponse(success);
					break;
				}
				case EventCodes.CarryableRelease_Complete:
				{

					object[] objects = (object[]) photonEvent.CustomData;
					int sender = (int) objects[0];
					int carrierId = (int) objects[1];
					bool success = (bool) objects[2];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					ReleaseCarryableResponse(success);
					break;
				}
				case EventCodes.CarryableInsert_Complete:
				{
					object[] objects = (object[]) photonEvent.CustomData;
					int sender = (int) objects[0];
					int carrierId = (int) objects[1];
					bool success = (bool) objects[2];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					// Resolves any pending insert and clears it; the event's success flag is not
					// consulted.
					CarryableInserted(null, insertingCarryable, carrier.SelfCarrier);
					break;
				}

				// Same shape as the insert request, with the release applied after the reply is
				// sent.
				case EventCodes.CarryableReleaseRequest:
				{
					object[] objects = (object[]) photonEvent.CustomData;
					int sender = photonEvent.Sender;
					int carrierId = (int) objects[1];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					if (GameManager.GetPlayer(sender, out var player))
					{
						player.OnCanAct(CanPerformFlag.Physical).Done(() =>
						{
							SendRequestResponse(sender, carrierId, ResponseType.Release, true);
							ApplyRelease();
						}, (e) =>
						{
							Debug.LogError(e);
							SendRequestResponse(sender, carrierId, ResponseType.Release, false);
						});
					}
					else
					{
						SendRequestResponse(sender, carrierId, ResponseType.Release, false);
						Debug.LogError("InsertRequest sender was not found: " + sender);
					}
					break;
				}

				case EventCodes.CarryableEjectRequest:
				{
					object[] objects = (object[]) photonEvent.CustomData;
					int sender = photonEvent.Sender;
					int carrierId = (int) objects[1];
					// The Vector3 at index 2 is the velocity TryEjectCarryable sends.
					Vector3 velocity = (Vector3) objects[2];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					if (GameManager.GetPlayer(sender, out var player))
					{
						player.OnCanAct(CanPerformFlag.Physical).Done(() =>
						{
							SendRequestResponse(sender, carrierId, ResponseType.Eject, true);
							ApplyEjection(velocity);
						}, (e) =>
						{
							Debug.LogError(e);
							SendRequestResponse(sender, carrierId, ResponseType.Eject, false);
						});
					}
					else
					{
						SendRequestResponse(sender, carrierId, ResponseType.Eject, false);
						Debug.LogError("EjectRequest sender was not found: " + sender);
					}
					break;
				}
				case EventCodes.CarryableEject_Complete:
				{
					object[] objects = (object[]) photonEvent.CustomData;
					int sender = (int) objects[0];
					int carrierId = (int) objects[1];
					bool success = (bool) objects[2];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					CarryableEjected(carrier.SelfCarrier,  carrier.Payload, carrier);
					break;
				}
				// Replies from SendRequestResponse: index 2 picks which pending promise the
				// success flag settles.
				case EventCodes.CarryableRequestResponse:
				{
					object[] objects = (object[]) photonEvent.CustomData;
					int sender = (int) objects[0];
					int carrierId = (int) objects[1];
					ResponseType responseType = (ResponseType) objects[2];
					bool success = (bool) objects[3];
					if (photonView == null ||carrier.ObjRef.ViewID != carrierId) return;
					switch (responseType)
					{
						case ResponseType.Insert:
							InsertCarryableResponse(success);
							break;
						case ResponseType.Release:
							ReleaseCarryableResponse(success);
							break;
						case ResponseType.Eject:
							EjectCarryableResponse(success);
							break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Sent reliably to the requesting actor only; the order sender, carrier, type, success
		/// matches the indexes read in the CarryableRequestResponse case.
		/// </summary>
		public void SendRequestResponse(int sender, int carrier, ResponseType responseType, bool success)
		{
			object[] param = new object[] {sender, carrier, responseType, success };
			PhotonNetwork.RaiseEvent(EventCodes.CarryableRequestResponse, param,
				new RaiseEventOptions { TargetActors = new[] { sender } }, SendOptions.SendReliable);
		}

		// Clients call this to update their values.
		public void CarryableOwnerChange(Player newOwner)
		{
			
			// Clients take the networked payload as their local one when the view's owner changes;
			// the master keeps its own.
			if (!PhotonNetwork.IsMasterClient)
			{
				carrier.SetPayLoadInternal(carrier.NetworkedPayload);
			}
		}


		/// <summary>
		/// Expects the insert promise stored by the non-master path; a refusal rejects with
		/// SocketAlreadyOccupiedException naming insertingCarryable.
		/// </summary>
		public void InsertCarryableResponse(bool success)
		{
			if (success)
			{
				carryableInsertPromise.Resolve();
			}
			else
			{
				carryableInsertPromise.Reject(new SocketAlreadyOccupiedException("Remote API refused to acknowledge carryable: " + insertingCarryable));
			}
		}
		public void CarryableInserted(ICarrier arg1, CarryableObject carryable, ICarrier arg3)
		{
			// The null check means a completion event with no pending insert only clears the
			// fields.
			carryableInsertPromise?.Resolve();
			carryableInsertPromise = null;
			insertingCarryable = null;
		}

		/// <summary>
		/// Release and eject refusals reject with DataRequestTimeout.
		/// </summary>
		public void ReleaseCarryableResponse(bool success)
		{
			if (success)
			{
				carryableReleasePromise.Resolve();
			}
			else
			{
				carryableReleasePromise.Reject(new DataRequestTimeout("Remote API refused to acknowledge release"));
			}
		}
		
		public void EjectCarryableResponse(bool success)
		{
			if (success)
			{
				carryableEjectPromise.Resolve();
			}
			else
			{
				carryableEjectPromise.Reject(new DataRequestTimeout("Remote API refused to acknowledge eject"));
			}
		}

		/// <summary>
		/// Byte-sized tag sent as index 2 of a request response.
		/// </summary>
		public enum ResponseType : byte
		{
			Insert,
			Release,
			Eject
		}
	}
}
