/*
 * Adds no text of its own. It only raises DataChanged when the assigned PowerDrain's power state
 * changes, so the context info is rebuilt.
 */
using Gameplay.Power;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class PowerDrainContextModifier : ContextInfoModifier
    {
        public PowerDrain Drain;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // An unassigned drain leaves the modifier unsubscribed and inert.
            if (this.Drain != null)
            {
                this.Drain.PowerStateChanged += this.OnChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged()
        {
            this.DataChanged?.Invoke();
        }

        /// <summary>
        /// Overload that receives the event's bool. The value is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged(bool value)
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
        }
    }
}
