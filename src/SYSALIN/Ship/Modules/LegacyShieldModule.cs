/*
 * Maps the sockets of a shield carrier to ship directions by their index, and keeps shield amounts
 * in step over the network. Sockets lie in fixed blocks: indices 0 to 2 are front, 3 and 4 right,
 * 5 and 6 left, and 7 rear. Initialize runs once from Start and hooks every socket's acquire and
 * remove events, so any change re-tags the shield sockets with their direction.
 * OnPhotonSerializeView writes one float per shield socket in socket order and reads them back in
 * the same order.
 */
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Shield;
using DG.Tweening;
using Photon.Pun;
using System;
using Gameplay.Carryables;
using Gameplay.Utilities;
using UnityEngine;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Modules
{
	public partial class LegacyShieldModule : CellModule
	{
		public event Action ShieldStateUpdated;
		public const int FRONT_SOCKET_COUNT = 3;
		public const int SIDE_SOCKET_COUNT = 2;
		public const int REAR_SOCKET_COUNT = 1;
		/// <summary>
		/// Guards Initialize so that listeners are added only once, even if it is called again.
		/// </summary>
		public bool _initialized = false;

		/// <summary>
		/// Last index of each block; with counts of 3, 2, 2 and 1, these are 2, 4, 6 and 7.
		/// </summary>
		public int FrontLastSocketIdx => FRONT_SOCKET_COUNT - 1;
		public int RightLastSocketIdx => FRONT_SOCKET_COUNT + SIDE_SOCKET_COUNT - 1;
		public int LeftLastSocketIdx => FRONT_SOCKET_COUNT + SIDE_SOCKET_COUNT + SIDE_SOCKET_COUNT - 1;
		public int RearLastSocketIdx => FRONT_SOCKET_COUNT + SIDE_SOCKET_COUNT + SIDE_SOCKET_COUNT + REAR_SOCKET_COUNT - 1;

		public override void Start()
		{
			base.Start();
			Initialize();
		}
		
		public void Initialize()
		{
			if (_initialized)
				return;

			for (int i = 0; i < ctrlPart.Carrier.CarryableSockets.Count; i++)
			{
				// The UnityEvent listeners pass nulls, which the handlers ignore; they only re-run
				// the direction update.
				ctrlPart.Carrier.CarryableSockets[i].onAcquire.AddListener(() => OnAcquireCarryable(null, null, null));
				ctrlPart.Carrier.CarryableSockets[i].onRemove.AddListener(() => OnRemoveCarryable(null, null));
			}

			_initialized = true;
			UpdateAllSegmentShields();
		}
		
		
		public override void EnterStateOff()
		{
			base.EnterStateOff();
		}

		public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			base.OnPhotonSerializeView(stream, info);

			if (stream.IsWriting)
			{
				//Serialize all other shields
				foreach (var socket in ctrlPart.Carrier.CarryableSockets)
				{
					if (socket is LegacyShieldSocket shieldSocket)
					{
						// Sends -1 for a shield socket that has no shield, so writer and reader
						// stay aligned on count, and the reader skips that value.
						stream.SendNext(shieldSocket.CarryableShield?.currentAmount ?? -1);
					}
				}
			}
			else
			{
				//Deserialize other shields
				foreach (var socket in ctrlPart.Carrier.CarryableSockets)
				{
					if (socket is LegacyShieldSocket shieldSocket)
					{
						// Reads exactly one value per shield socket, so both sides must have the
						// same shield sockets in the same order, or the values shift onto the
						// wrong sockets.
						float shieldAmount = (float)stream.ReceiveNext();
						if (shieldAmount == -1)
							continue;

						// Uses the cached shield when there is one; otherwise it finds the
						// CarryableShield on the socket's carryable and sets the amount through
						// SetActiveAmountSynced.
						if (shieldSocket.CarryableShield != null)
						{
							shieldSocket.CarryableShield.currentAmount = shieldAmount;
						}
						else if (!shieldSocket.IsEmpty)
						{
							shieldSocket.Carryable
								.GetComponent<CarryableShield>()
								.SetActiveAmountSynced(shieldAmount);
						}
					}
				}
			}
		}
		
		public void OnRemoveCarryable(Gameplay.Carryables.ICarrier carrier, CarryableObject carryable)
		{
			// Ignored while the parent has no segments; the same holds for acquire.
			if (Parent.SegmentCount == 0)
				return;

			UpdateAllSegmentShields();
		}
		public void OnAcquireCarryable(Gameplay.Carryables.ICarrier carrier, CarryableObject carryable, Gameplay.Carryables.ICarrier previousCarrier)
		{
			if (Parent.SegmentCount == 0)
				return;

			UpdateAllSegmentShields();
		}

		public void UpdateAllSegmentShields()
		{
			UpdateSegmentShieldAmount(ShieldDirection.Front);
			UpdateSegmentShieldAmount(ShieldDirection.Left);
			UpdateSegmentShieldAmount(ShieldDirection.Right);
			UpdateSegmentShieldAmount(ShieldDirection.Rear);
		}

		/// <summary>
		/// Walks only the index block for the direction and writes that direction onto each
		/// LegacyShieldSocket in it; for example, Left starts at 5 and covers 5 and 6. The
		/// GetSocketShieldDirection check repeats the index mapping against the parent's carrier,
		/// so a socket found at a different index there is skipped. The carrier needs at least 8
		/// sockets for these indices.
		/// </summary>
		public void UpdateSegmentShieldAmount(ShieldDirection shieldDirection)
		{
			// How many of front, sides, or other directions
			int directionCount;

			if (shieldDirection == ShieldDirection.Front)
			{
				directionCount = FRONT_SOCKET_COUNT;
			}
			else if (shieldDirection == ShieldDirection.Left || shieldDirection == ShieldDirection.Right)
			{
				directionCount = SIDE_SOCKET_COUNT;
			}
			else
			{
				directionCount = REAR_SOCKET_COUNT;
			}

			int socketStart = 0;

			if (shieldDirection == ShieldDirection.Right)
			{
				socketStart = FRONT_SOCKET_COUNT;
			}
			else if (shieldDirection == ShieldDirection.Rear)
			{
				socketStart = FRONT_SOCKET_COUNT + SIDE_SOCKET_COUNT + SIDE_SOCKET_COUNT;
			}
			else if (shieldDirection == ShieldDirection.Left)
			{
				socketStart = FRONT_SOCKET_COUNT + SIDE_SOCKET_COUNT;
			}

			for (int i = socketStart; i < socketStart + directionCount; i++)
			{
				var socket = ctrlPart.Carrier.CarryableSockets[i];

				if (GetSocketShieldDirection(socket) != shieldDirection)
					continue;

				if (socket is LegacyShieldSocket)
				{
					socket.CachedShieldDirection = shieldDirection;
				}
			}
		}

		/// <summary>
		/// Finds the socket's index in the parent's carrier and maps it: below 3 is front, below 5
		/// right, below 7 left, and the rest rear. A socket that is not found logs an error and
		/// falls back to Rear.
		/// </summary>
		public ShieldDirection GetSocketShieldDirection(CarryablesSocket socket)
		{
			for (int i = 0; i < Parent.ctrlPart.Carrier.CarryableSockets.Count; i++)
			{
				if (Parent.ctrlPart.Carrier.CarryableSockets[i] == socket)
				{
					if (i < FRONT_SOCKET_COUNT) // 3 Front Sockets
					{
						return ShieldDirection.Front;
					}
					else if (i < FRONT_SOCKET_COUNT + SIDE_SOCKET_COUNT) // 2 Side Sockets
					{
						return ShieldDirection.Right;
					}
					else if (i < FRONT_SOCKET_COUNT + SIDE_SOCKET_COUNT + SIDE_SOCKET_COUNT) // 2 Side Sockets
					{
						return ShieldDirection.Left;
					}
					else // 1 Rear Socket
					{
						return ShieldDirection.Rear;
					}
				}
			}

			Debug.LogError($"Socket {socket} is not found in carrier sockets");
			return ShieldDirection.Rear;
		}

		/// <summary>
		/// XORs the module's instance ID with the ability index; for example, ID 12 and index 1
		/// give 13. A result of -1 is returned as 1.
		/// </summary>
		public static int GetAbilityGuid(CellModule module, int abilityIndex)
		{
			int moduleId = module.GetInstanceID();
			int abilityId = abilityIndex;
			int guid = moduleId ^ abilityId;
			return guid == -1 ? 1 : guid;
		}
	}
}
