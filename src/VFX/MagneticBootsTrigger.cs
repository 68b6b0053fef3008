/*
 * Forwards the static GearLoadout.ToggleMagBoots event to two inspector UnityEvents while the
 * component is enabled, and remembers the last state in isBootsActive. It subscribes in OnEnable
 * and unsubscribes in OnDisable, so toggles made while disabled are missed and isBootsActive keeps
 * its old value until the next one.
 */
using SYSALIN.Network;
using UnityEngine;
using UnityEngine.Events;

namespace VFX
{
    public class MagneticBootsTrigger : MonoBehaviour
    {
        [SerializeField] public UnityEvent OnMagneticBootsActivated;
        [SerializeField] public UnityEvent OnMagneticBootsDeactivated;
        
        public readonly AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();
        public bool isBootsActive;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnDisable()
        {
            listeners.Clear();
            GearLoadout.ToggleMagBoots -= OnMagneticBootsToggle;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnEnable()
        {
            GearLoadout.ToggleMagBoots += OnMagneticBootsToggle;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnMagneticBootsToggle(bool isActive)
        {
            // Stored before the events run, so listeners that read isBootsActive see the new
            // state.
            isBootsActive = isActive;
            
            if (isActive)
            {
                OnMagneticBootsActivated.Invoke();
            }

            else
            {
                OnMagneticBootsDeactivated.Invoke();
            }
        }
    }
}
