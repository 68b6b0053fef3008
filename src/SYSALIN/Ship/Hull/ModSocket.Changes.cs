/*
 * Offers a parameterless change event on a mod socket by wrapping each handler in adapters for the
 * acquire and remove events.
 */
using System;
using System.Collections.Generic;
using Gameplay.Carryables;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull {
  public partial class ModSocket {
    /// <summary>
    /// Maps each subscribed Action to its two adapters, so that unsubscribing can detach the same
    /// delegates that were attached.
    /// </summary>
    private readonly Dictionary<Action, (Action<ICarrier, CarryableObject, ICarrier> acquired, Action<ICarrier, CarryableObject> removed)> _changeHandlers =
      new Dictionary<Action, (Action<ICarrier, CarryableObject, ICarrier>, Action<ICarrier, CarryableObject>)>();

    /// <summary>
    /// Raised when a mod is put into the socket or taken out of it.
    /// </summary>
    public event Action OnChanged {
      add {
        // Subscribing the same Action again is ignored, so it fires only once per change.
        if (value == null || _changeHandlers.ContainsKey(value)) {
          return;
        }
        Action<ICarrier, CarryableObject, ICarrier> acquired = (carrier, carryable, previousCarrier) => value();
        Action<ICarrier, CarryableObject> removed = (carrier, carryable) => value();
        _changeHandlers[value] = (acquired, removed);
        OnAcquireCarryable += acquired;
        OnRemoveCarryable += removed;
      }
      remove {
        // Removing a handler that was never added does nothing.
        if (value == null || !_changeHandlers.TryGetValue(value, out var handlers)) {
          return;
        }
        _changeHandlers.Remove(value);
        OnAcquireCarryable -= handlers.acquired;
        OnRemoveCarryable -= handlers.removed;
      }
    }
  }
}
