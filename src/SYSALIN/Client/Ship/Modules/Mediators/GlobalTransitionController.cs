/*
 * Records whether the view is transitioned in, and raises OnTransitionIn or OnTransitionOut when a
 * transition starts. The first instance to wake becomes Instance; later ones are never reachable
 * through it, and Instance is cleared only when that same object is destroyed.
 */
using System;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// The full-screen transition shown between game phases (fading the view in and out).
    /// </summary>
    public class GlobalTransitionController : MonoBehaviour
    {
        public static GlobalTransitionController Instance { get; private set; }

        public bool IsTransitionedIn { get; private set; }

        public event Action OnTransitionIn;
        public event Action OnTransitionOut;

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void StartTransitionIn()
        {
            // The flag changes before the event is raised, so handlers already read the new state.
            IsTransitionedIn = true;
            OnTransitionIn?.Invoke();
        }

        public void StartTransitionOut()
        {
            IsTransitionedIn = false;
            OnTransitionOut?.Invoke();
        }
    }
}
