/*
 * Extends a modifiable float with a pip count: an integer stat that maps the value's position
 * between MinValue and MaxValue onto at most MaxPips pips. Init must be called first. It sets
 * MaxPips and hooks UpdateBaseValue to value changes, which from then on rewrites the pips' base
 * value. Pip modifiers then yield the buff and debuff counts reported through OnBuff.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Gameplay.Utilities
{
    [Serializable]
    public class PipModifiableFloat : ModifiableFloat, IPipStat
    {
        public ModifiableInt Pips = new ModifiableInt();
        public int MaxPips;
        public float MinValue;
        public float MaxValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PipModifiableFloat()
        {
        }

        public PipModifiableFloat(float baseValue) : base(baseValue)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            Pips.MarkDirty();
            // Gives one pip per 10 units of range, so Min 0 and Max 100 give 10 pips.
            MaxPips = Mathf.RoundToInt((MaxValue - MinValue) / 10);
            OnValueChange += UpdateBaseValue;
        }

        public ref ModifiableInt PipStat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => ref Pips;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateBaseValue()
        {
            // With Min 0, Max 100 and 10 pips, a value of 42 maps to 4.2, which rounds to 4.
            // Values outside the range are clamped first.
            var pipValue = (Mathf.Clamp(Value, MinValue, MaxValue) - MinValue) / (MaxValue - MinValue) * MaxPips;
            // While the pips read 0 and CalculatedValue is above MinValue, at least one pip is
            // shown, so a value of 3 maps to 1 instead of 0.
            Pips.BaseValue = Mathf.RoundToInt(Pips.Value == 0 && CalculatedValue > MinValue ? Mathf.Max(pipValue, 1) : pipValue);
        }

        private Action<int, int> _onPipsBuff;
        private bool _watchingPips;

        /// <summary>
        /// Raised with the buff and debuff pip counts whenever the pips change.
        /// </summary>
        public new event Action<int, int> OnBuff
        {
            add
            {
                // Only the first subscriber hooks Pips.OnValueChange; later subscribers just join
                // the delegate.
                if (!_watchingPips)
                {
                    _watchingPips = true;
                    Pips.OnValueChange += () => _onPipsBuff?.Invoke(totalBuffed, totalDebuffed);
                }

                _onPipsBuff += value;
            }
            remove => _onPipsBuff -= value;
        }

        protected override void DetachCopy()
        {
            base.DetachCopy();
            // A copy gets its own Pips and drops the original's subscribers, so the next OnBuff
            // subscription hooks the new Pips.
            Pips = Pips.Copy<ModifiableInt>();
            _onPipsBuff = null;
            _watchingPips = false;
        }

        public int totalBuffed => GetBuffPips();

        public int totalDebuffed => GetDebuffPips();

        /// <summary>
        /// The pips the value fills before any pip modifier.
        /// </summary>
        public int baseValue => Pips.BaseValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CapPips(int val)
        {
            return Mathf.Min(MaxPips, val);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBuffPips()
        {
            // Both counts are 0 without pip modifiers. With MaxPips 10 and Pips at 13, the buffed
            // count is 10 and the debuffed count is the 3 above the cap.
            return Pips.Modifiers.Any() ? CapPips(Pips.Value) : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetDebuffPips()
        {
            return Pips.Modifiers.Any() ? Pips.Value - CapPips(Pips.Value) : 0;
        }
    }
}
