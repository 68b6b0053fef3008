using System;
using System.Collections.Generic;
using SYSALIN.Objects;
using Gameplay.Carryables;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class CarryablesSocketActor
	{
		public readonly Dictionary<Action<ICarrier, CarryableObject, ICarrier>, Action<ICarrier, CarryableObject>> _removeHandlers =
			new Dictionary<Action<ICarrier, CarryableObject, ICarrier>, Action<ICarrier, CarryableObject>>();

		/// <summary>
		/// Raised when a carryable leaves the socket (the socket's own remove event), in the form of the
		/// acquire event; the socket it left is handed on as the previous carrier.
		/// </summary>
		public event Action<ICarrier, CarryableObject, ICarrier> OnRemoveCarryable
		{
			add
			{
				if (_socket != null && value != null && !_removeHandlers.ContainsKey(value))
				{
					Action<ICarrier, CarryableObject> handler = (carrier, carryable) => value(carrier, carryable, carrier);
					_removeHandlers[value] = handler;
					_socket.OnRemoveCarryable += handler;
				}
			}
			remove
			{
				if (_socket != null && value != null && _removeHandlers.TryGetValue(value, out var handler))
				{
					_socket.OnRemoveCarryable -= handler;
					_removeHandlers.Remove(value);
				}
			}
		}
	}
}
