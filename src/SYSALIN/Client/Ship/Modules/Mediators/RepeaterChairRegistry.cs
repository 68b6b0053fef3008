using System;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// Scene singleton that repeats the freeing of every takeover chair in the scene to its
    /// listeners, so a listener hears any chair being freed without holding each chair.
    /// </summary>
    public class RepeaterChairRegistry : ToolClasses.Singleton<RepeaterChairRegistry>
    {
        /// <summary>
        /// Called with the chair each time a registered chair is freed.
        /// </summary>
        public event Action<ChairBase> ChairFreeListeners;

        public void Start()
        {
            foreach (TakeoverChair chair in FindObjectsOfType<TakeoverChair>())
            {
                Register(chair);
            }
        }

        /// <summary>
        /// Repeats the chair's frees to the listeners from now on.
        /// </summary>
        public void Register(TakeoverChair chair)
        {
            chair.ChairFreed += () => ChairFreeListeners?.Invoke(chair);
        }
    }
}
