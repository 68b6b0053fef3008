using System;
using System.Collections;
using Gameplay.Utilities;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// A carryable power source (a power cell) that a socket burns: while it burns, the modifier it
    /// is the source of stays on its stat collection; once burnt out it withdraws it, and it is
    /// disposed of when the socket lets it go.
    /// </summary>
    public class PowerSourceContainer : MonoBehaviour, IModifierSource
    {
        /// <summary>
        /// Burns the source for <paramref name="duration"/> seconds, then withdraws its modifier
        /// and calls <paramref name="onConsumed"/>.
        /// </summary>
        public void ConsumePowerSource(float duration, Action onConsumed)
        {
            StartCoroutine(Burn(duration, onConsumed));
        }

        private IEnumerator Burn(float duration, Action onConsumed)
        {
            yield return new WaitForSeconds(duration);
            var statCollection = GetComponentInParent<AttributeStatCollection>();
            if (statCollection != null)
            {
                statCollection.RemoveModifier(this);
            }
            onConsumed?.Invoke();
        }

        /// <summary>
        /// The spent source is destroyed with its carryable.
        /// </summary>
        public void DisposePowerSource()
        {
            GetComponent<CarryableObject>().Destroy();
        }
    }
}
