using SYSALIN.Objects;
using UnityEngine;

namespace Gameplay.Carryables
{
	/// <summary>
	/// The host's side of the handshake: applying an insert, a release or an ejection to the
	/// carrier, and answering the requester's promise.
	/// </summary>
	public partial class CarrierCarryableHandler
	{
		public ApplicationNetwork applicationNetwork = ApplicationNetwork.Instance;

		/// <summary>
		/// The socket this handler's carrier belongs to, if it belongs to one.
		/// </summary>
		public ICarryablesSocket ReferenceSocket =>
			carrier as ICarryablesSocket ?? (carrier as Carrier)?.owner as ICarryablesSocket;

		/// <summary>
		/// Puts the carryable waiting to be inserted into the carrier.
		/// </summary>
		public void ApplyInsert()
		{
			var carryable = insertingCarryable;
			if (carryable == null)
				return;

			carrier.SetPayLoadInternal(carryable);
			carryable.NetworkedCarrier = carrier;
			carrier.PayloadChanged?.Invoke(carryable);
			(carrier as Carrier)?.NotifyAcquired(carryable);
		}

		/// <summary>
		/// Empties the carrier and tells its listeners which carryable left.
		/// </summary>
		public void ApplyRelease()
		{
			var carryable = carrier.Payload;
			if (carryable == null)
				return;

			carrier.ClearPayload();
			carrier.PayloadChanged?.Invoke(null);
			(carrier as Carrier)?.NotifyReleased(carryable);
		}

		/// <summary>
		/// Releases the carryable and sends it off with the velocity.
		/// </summary>
		public void ApplyEjection(Vector3 velocity)
		{
			var carryable = carrier.Payload;
			ApplyRelease();
			if (carryable == null)
				return;

			var body = carryable.GetComponent<Rigidbody>();
			if (body != null)
				body.velocity = velocity;
		}

		public void CarryableEjected(ICarrier ejectingCarrier, CarryableObject carryable, ICarrierComponent component)
		{
			carryableEjectPromise?.Resolve();
			carryableEjectPromise = null;
		}
	}
}
