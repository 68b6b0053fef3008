using System;
using System.Collections.Generic;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using Photon.Pun;
using Photon.Realtime;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class CarryablesSocketActor
	{
		/// <summary>
		/// Who becomes owner of a payload put into the socket: Default hands it to the socket's
		/// owner, Self lets the inserting player own it, Master gives it to the master client.
		/// </summary>
		public enum OwnershipOperations
		{
			Default,
			Self,
			Master
		}

		/// <summary>
		/// The players currently looking at (focusing) the socket, by actor number.
		/// </summary>
		public class FocusContainer
		{
			public readonly HashSet<int> FocusedActors = new HashSet<int>();

			public bool HasFocus => FocusedActors.Count > 0;

			public event Action<int> OnFocusLost;

			public void AddFocus(int actorNumber)
			{
				FocusedActors.Add(actorNumber);
			}

			/// <summary>
			/// The local player stops focusing the socket.
			/// </summary>
			public void OnPlayerLostFocus()
			{
				int actor = PhotonNetwork.LocalPlayer?.ActorNumber ?? -1;
				if (FocusedActors.Remove(actor))
				{
					OnFocusLost?.Invoke(actor);
				}
			}

			public void ResetContainer()
			{
				FocusedActors.Clear();
			}
		}

		public OwnershipOperations ownershipOperations = OwnershipOperations.Default;

		/// <summary>
		/// The player who owns the socket's state; the master client when none was set.
		/// </summary>
		public Photon.Realtime.Player owner;

		/// <summary>
		/// True once the clients were sent the socket's current state.
		/// </summary>
		public bool synced;

		public SocketState syncedState;

		public bool syncedAnimate;

		public readonly FocusContainer focusContainer = new FocusContainer();

		/// <summary>
		/// The focus of the socket while any player focuses it, else null.
		/// </summary>
		public FocusContainer Focus => focusContainer.HasFocus ? focusContainer : null;

		/// <summary>
		/// The socket as the carrier of its payload.
		/// </summary>
		public CarryablesSocket carrier => _socket;

		/// <summary>
		/// True while the clients run the payload's expiry timer.
		/// </summary>
		public bool clientsExpiryTimerRunning;

		/// <summary>
		/// Raised when the socket takes in a carryable (the socket's own acquire event).
		/// </summary>
		public event Action<ICarrier, CarryableObject, ICarrier> AcquireCarryable
		{
			add
			{
				if (_socket != null)
				{
					_socket.OnAcquireCarryable += value;
				}
			}
			remove
			{
				if (_socket != null)
				{
					_socket.OnAcquireCarryable -= value;
				}
			}
		}

		/// <summary>
		/// Sends the socket state to the clients; in the offline room this machine is every client,
		/// so the state is recorded as synced here.
		/// </summary>
		public void UpdateStateOnClients(Photon.Realtime.Player stateOwner, SocketState state, bool animate)
		{
			owner = stateOwner ?? PhotonNetwork.MasterClient;
			syncedState = state;
			syncedAnimate = animate;
			synced = true;
		}

		/// <summary>
		/// Starts or stops the clients' expiry timer of the payload.
		/// </summary>
		public void ManageClientsExpiryTimer(bool run)
		{
			clientsExpiryTimerRunning = run;
		}
	}
}
