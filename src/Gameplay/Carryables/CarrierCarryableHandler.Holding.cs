using System;
using SYSALIN.Objects;
using UnityEngine;

namespace Gameplay.Carryables
{
	/// <summary>
	/// What the handler holds, seen through its carrier: the held and networked carryable, holding
	/// one, the check before inserting, the release event and the force used to pick up.
	/// </summary>
	public partial class CarrierCarryableHandler
	{
		/// <summary>
		/// The force the carrier pulls a picked-up carryable with.
		/// </summary>
		public float PickupForce;

		public CarryableObject Held => carrier?.Payload;

		public CarryableObject Carryable => carrier?.Payload;

		/// <summary>
		/// A closed handler takes no carryables: set while the socket is shut.
		/// </summary>
		public bool Closed;

		public CarryableObject NetworkedCarryable => carrier?.NetworkedPayload;

		/// <summary>
		/// True while the carrier holds nothing and nothing is on its way in.
		/// </summary>
		public bool AreAllSlotsEmpty() => Held == null && insertingCarryable == null;

		/// <summary>
		/// Raised when the carrier lets go of its carryable.
		/// </summary>
		public event Action<ICarrier, CarryableObject> OnReleaseCarryable
		{
			add { if (carrier != null) carrier.OnRemoveCarryable += value; }
			remove { if (carrier != null) carrier.OnRemoveCarryable -= value; }
		}

		public void Hold(CarryableObject carryable)
		{
			carrier?.SetPayload(carryable);
		}

		public void ClearPayload()
		{
			carrier?.ClearPayload();
		}

		public void OnOwnerChange(Photon.Realtime.Player newOwner, Photon.Realtime.Player previousOwner)
		{
			CarryableOwnerChange(newOwner);
		}

		public bool DoesAccept(CarryableObject carryable)
		{
			return carrier != null && carrier.DoesAccept(carryable);
		}

		public void SetPickupForce(float force)
		{
			PickupForce = force;
		}
	}
}
