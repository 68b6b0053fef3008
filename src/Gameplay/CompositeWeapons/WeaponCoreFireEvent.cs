/*
 * Re-raises a composite weapon's fire start and stop events as inspector UnityEvents. It
 * subscribes when enabled and unsubscribes when disabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
    public class WeaponCoreFireEvent
        : MonoBehaviour
    {
        [SerializeField]
        public CompositeWeaponModule compositeWeaponModule;

        public UnityEvent OnFireStarted;
        public UnityEvent OnFireStopped;

        public void Reset()
        {
            // Editor reset hook that finds the module in the nearest parent.
            if (compositeWeaponModule == null && transform.parent != null)
            {
                compositeWeaponModule = transform.parent.GetComponentInParent<CompositeWeaponModule>();
            }
        }

        public void OnEnable()
        {
            if (compositeWeaponModule == null)
                return;

            // When the weapon root isn't there yet, subscription is tried once more, one second
            // later, through Invoke.
            if (compositeWeaponModule.CWPrefab == null)
            {
                Invoke(nameof(DelayedSubscription), 1.0f);
                return;
            }

            DelayedSubscription();
        }

        /// <summary>
        /// Needs CWPrefab to be set by the time it runs; it is not checked again here.
        /// </summary>
        public void DelayedSubscription()
        {
            compositeWeaponModule.CWPrefab.OnFireStartedEvent += FireStarted;
            compositeWeaponModule.CWPrefab.OnFireStoppedEvent += FireStopped;
        }

        public void OnDisable()
        {
            // Balances OnEnable, so toggling the component doesn't stack duplicate handlers.
            if (compositeWeaponModule != null && compositeWeaponModule.CWPrefab != null)
            {
                compositeWeaponModule.CWPrefab.OnFireStartedEvent -= FireStarted;
                compositeWeaponModule.CWPrefab.OnFireStoppedEvent -= FireStopped;
            }
        }

        public void FireStopped()
        {
            OnFireStopped.Invoke();
        }

        public void FireStarted()
        {
            OnFireStarted.Invoke();
        }
    }
}
