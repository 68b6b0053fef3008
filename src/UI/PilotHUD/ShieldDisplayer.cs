/*
 * Tracks the shields shown on the pilot HUD and sizes the shield display to their totals.
 * AddShield works as a toggle. A new shield is added along with listeners for its destruction and
 * on/off events, while a known one is removed along with those same listeners. After either
 * branch, MaxPips is set to the shield count, which fires MaxValueChanged. OnShieldChanged and
 * ShieldToggle route per-shield updates to the radial pip keyed by shield direction. ScaleUI
 * resizes the root once the shield system is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Shield;
using UI.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    public class ShieldDisplayer : MonoBehaviour, IDisposable
    {
        public SYSALIN.Ship.Modules.Shield.ShieldModule Module;

        public float ResizeMultiplier = 4f;

        public Vector2 StartScale = new Vector2(72, 72);

        /// <summary>
        /// Raised from the MaxPips setter with the new value on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        public Action<int> MaxValueChanged;

        public int MaxPips
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _maxPips; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _maxPips = value;
                MaxValueChanged?.Invoke(value);
            }
        }

        public int _maxPips;
        public ShieldSystem shieldSystem;
        public UnityEngine.UIElements.VisualElement root;
        public List<ShieldDamagable> shields;
        public Dictionary<ShieldDirection, RadialPipVE> visuals;
        /// <summary>
        /// These store the exact delegates given to each shield's events, so RemoveListener can
        /// match them later.
        /// </summary>
        private readonly Dictionary<ShieldDamagable, UnityAction> destroyedHandlers = new Dictionary<ShieldDamagable, UnityAction>();
        private readonly Dictionary<ShieldDamagable, UnityAction<bool>> toggledHandlers = new Dictionary<ShieldDamagable, UnityAction<bool>>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator Start()
        {
            // Waits frame by frame until a shield system is assigned, then scales.
            while (shieldSystem == null)
                yield return null;

            ScaleUI();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddShield(ShieldDamagable obj)
        {

            if (shields.Contains(obj))
            {
                shields.Remove(obj);
                Dispose();
                // The delegates removed here are the same instances that were added.
                if (destroyedHandlers.TryGetValue(obj, out var oldDestroyed))
                {
                    obj.onShieldDestroyed.RemoveListener(oldDestroyed);
                    destroyedHandlers.Remove(obj);
                }
                if (toggledHandlers.TryGetValue(obj, out var oldToggled))
                {
                    obj.onShieldToggled.RemoveListener(oldToggled);
                    toggledHandlers.Remove(obj);
                }
            }
            else
            {
                shields.Add(obj);
                Dispose();
                // The destroyed event calls back into AddShield, which then takes the removal
                // branch for this known shield.
                UnityAction newDestroyed = delegate { AddShield(obj); };
                UnityAction<bool> newToggled = delegate (bool state) { ShieldToggle(state, obj); };
                destroyedHandlers[obj] = newDestroyed;
                toggledHandlers[obj] = newToggled;
                obj.onShieldDestroyed.AddListener(newDestroyed);
                obj.onShieldToggled.AddListener(newToggled);
            }

            // This is the count after the add or remove, so the first shield gives 1.
            MaxPips = shields.Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShieldToggle(bool state, ShieldDamagable obj)
        {
            visuals[obj.direction].ToggleEnable(state);
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShieldChanged(ShieldDamagable shield)
        {
            // Shields whose direction has no visual are skipped.
            if (visuals.TryGetValue(shield.direction, out var ve))
            {
                // The fill share is current over max: 30 of 120 sets the segment to 0.25.
                ve.SetSegment((float)shield.Current / (float)shield.Max);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScaleUI()
        {
            if (root == null) return;
            // The largest Max among the module's shields; each pip and the total are scaled
            // against it.
            var maxValue = Module.shields.Max(x => x.Max);
            foreach (var item in root.Children())
            {
                if (item is ShieldPipVE pip)
                {
                    // Children that are not ShieldPipVE are left alone.
                    pip.SetMaxLevel(pip.shield / maxValue);
                }
            }

            var shieldSize = ((float)Module.GetTotalShield() / maxValue);
            // Width grows from the start width in proportion to the total shield, measured in
            // units of the largest shield. A total of 300 against a max of 100 gives shieldSize 3.
            // With the defaults 72 and 4, the width is 72 + 72 × 4 × 3 × 0.007503 ≈ 78.48.
            root.style.width = StartScale.x + (StartScale.x * ResizeMultiplier * shieldSize * 0.007503f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
    }
}
