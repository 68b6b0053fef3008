using SYSALIN.Ship.Hull;
using SYSALIN.Objects;
using SYSALIN.Ship.Object;
using SYSALIN.Space;
using Gameplay.SpacePlatforms;
using ResourceAssets;
using RSG;
using UnityEngine;
using SYSALIN.Space.SpaceObjects;
using ExitGames.Client.Photon.StructWrapping;
using Photon.Pun;
using SYSALIN.Ship.Modules;

namespace Gameplay.Carryables
{
	/// <summary>
	/// Separate from SocketState: lock and open/closed are tracked independently.
	/// </summary>
	public enum SocketLock
	{
		Unlocked,
		Locked
	}

	/// <summary>
	/// Byte-backed; Closed is first, so it is the default value.
	/// </summary>
	public enum SocketState : byte
	{
		Closed,
		Open,
		Unavailable,
		Provider,
		Full,
		Empty,
		OutOfService,
		READY,
		DISABLE,
		Operational,
		Locked,
		Idle,
		Equipped,
		Free,
		Occupied,
		Building,
		Removed
	}

	public interface ICarryablesSocket : ICarrier
	{
		SocketState CurrentState { get; }
		/// <summary>
		/// Check before inserting into the socket.
		/// </summary>
		bool IsFull { get; }
		CellModule Module { get; }
		void DestroyStoredCarryable();
		/// <summary>
		/// Synced destroy variant, alongside the plain DestroyStoredCarryable.
		/// </summary>
		void RunDestroyCarryableSynced();
		void SetState(SocketState state);

		/// <summary>
		/// The stored carryable.
		/// </summary>
		public CarryableObject Carryable => Payload;

		public bool IsOccupied => Payload != null;

		/// <summary>
		/// Whether the socket only takes carryables of its allowed kinds; open sockets take any.
		/// </summary>
		public bool UseRestricted => false;

		/// <summary>
		/// How many carryables the socket holds: one while it holds a payload.
		/// </summary>
		public int CarryableCount => Payload != null ? 1 : 0;

		/// <summary>
		/// The held carryable by index; only index 0 holds one.
		/// </summary>
		public CarryableObject GetCarryableAtIndex(int index) => index == 0 ? Payload : null;

		/// <summary>
		/// The socket's game object, for log lines to point at.
		/// </summary>
		public UnityEngine.Object DebugInfo() => this as UnityEngine.Object;

		/// <summary>
		/// The socket's network id: its photon view's.
		/// </summary>
		public int SocketId => ObjRef != null ? ObjRef.ViewID : 0;

		/// <summary>
		/// Lets go of the stored carryable.
		/// </summary>
		public void OnObjectReleased()
		{
			ReleaseCarryable();
		}
	}
}
