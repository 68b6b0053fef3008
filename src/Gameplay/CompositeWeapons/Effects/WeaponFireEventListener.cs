/*
 * Relays a CompositeWeaponModule's fire trigger into this component's own OnFireTriggered event,
 * so other objects can react through it. Start subscribes and OnDestroy unsubscribes, both only
 * when a module is assigned.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons.Effects
{
    public class WeaponFireEventListener : UnityEngine.MonoBehaviour
    {
        [SerializeField] public CompositeWeaponModule compositeWeaponModule;
        public UnityEvent OnFireTriggered = new UnityEvent();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Unity's object truth test is false for an unassigned or destroyed module; in that
            // case nothing is subscribed and OnFireTriggered is never raised from here.
            if (compositeWeaponModule)
            {
                compositeWeaponModule.OnFireEvent.onFireTriggered.AddListener(OnFire);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFire()
        {
            OnFireTriggered.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            if (compositeWeaponModule)
            {
                compositeWeaponModule.OnFireEvent.onFireTriggered.RemoveListener(OnFire);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
        }
    }
}
