using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// The lever seen from objectives: whether it is down and a plain event for its value changes.
    /// </summary>
    public partial class Lever : ILeverInteractable
    {
        public readonly Dictionary<Action<float>, UnityAction<float>> _changedHandlers = new Dictionary<Action<float>, UnityAction<float>>();

        /// <summary>
        /// True once the lever has been pulled down to its trigger threshold.
        /// </summary>
        public bool IsDown => IsToggled;

        /// <summary>
        /// Raised with the lever's value whenever it changes (through leverChangedEvent).
        /// </summary>
        public event Action<float> OnChanged
        {
            add
            {
                if (value == null || _changedHandlers.ContainsKey(value)) return;
                UnityAction<float> forward = value.Invoke;
                _changedHandlers[value] = forward;
                leverChangedEvent.AddListener(forward);
            }
            remove
            {
                if (value == null || !_changedHandlers.TryGetValue(value, out var forward)) return;
                _changedHandlers.Remove(value);
                leverChangedEvent.RemoveListener(forward);
            }
        }
    }
}
