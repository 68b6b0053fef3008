/*
 * Shows or hides every object in malfunctionObjects whenever the static
 * Malfunction.ToggleMalfunction event fires, from Start until this object is destroyed.
 */
using UnityEngine;

namespace VFX
{
    public class MalfunctionEffect : MonoBehaviour
    {
        [SerializeField] public GameObject[] malfunctionObjects;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Start()
        {
            // Subscribes only when the launch state is not reused; the handler is removed
            // when this object is destroyed.
            if (!GameControl.DebugLaunchState.Reuused)
            {
                Malfunction.ToggleMalfunction += ToggleMalfunctionEffect;
            }
        }

        public void OnDestroy()
        {
            // Removing a handler that was never added does nothing in C#, so this is harmless when
            // Start skipped the subscription.
            Malfunction.ToggleMalfunction -= ToggleMalfunctionEffect;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void ToggleMalfunctionEffect(bool isActive)
        {
            for (var i = 0; i < malfunctionObjects.Length; i++)
            {
                // Every entry gets the same active state, in array order.
                malfunctionObjects[i].SetActive(isActive);
            }
        }
    }
}
