using System;
using System.Collections.Generic;
using Gameplay.Power;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public partial class SpacePlatformPoweredObject
    {
        /// <summary>
        /// Raised with the new state each time the object is switched on or off.
        /// </summary>
        public event Action<bool> OnPowerChangeHandler;

        /// <summary>
        /// The object this powered part belongs to: its parent, or itself at the top.
        /// </summary>
        public GameObject ParentObject => transform.parent != null ? transform.parent.gameObject : gameObject;

        /// <summary>
        /// The power providers inside the object.
        /// </summary>
        public IEnumerable<PowerProvider> innerPowerProviders => GetComponentsInChildren<PowerProvider>();

        /// <summary>
        /// The power propagators inside the object that carry its power on.
        /// </summary>
        public IEnumerable<PowerPropagator> powerSystemPropagators => GetComponentsInChildren<PowerPropagator>();
    }
}
