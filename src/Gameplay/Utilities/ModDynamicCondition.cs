/*
 * Base for conditions that decide whether a StatMod applies. Init stores the owning StatMod and
 * then calls OnInitialize, where subclasses subscribe to game events; Destroy calls OnDestroy.
 * WillApply applies the optional inversion to ShouldApply. CheckIfActive stores that result
 * through SetActive, which raises OnEnabledChange with the owner only when the stored state
 * changes.
 */
using SYSALIN.Network;
using Code.Utilities;
using Code.Utilities.Attributes;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Utilities
{
    [System.Serializable]
    public abstract class ModDynamicCondition : IModifierSource {
        public bool isActive;
        /// <summary>
        /// When set, WillApply returns the opposite of ShouldApply.
        /// </summary>
        [BoolToggleButtons("When Not", "When")]
        [SerializeField] public bool invertApplication = false;
        
        public event Action<StatMod> OnEnabledChange;
        public StatMod RuleOwner;
        public bool IsInitialized { get; set; }
        
        public virtual bool IsCompatible => true;
        
        public abstract void OnInitialize();
        public abstract void OnDestroy();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(StatMod mod) {
            // RuleOwner is set before OnInitialize, because subclasses subscribe handlers that use
            // it.
            RuleOwner = mod;
            OnInitialize();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Destroy() {
            OnDestroy();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckIfActive() {
            SetActive(WillApply());
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActive(bool active) {
            // Setting the same value twice raises no event.
            if (isActive == active) return; // no change, return
            isActive = active;
            OnEnabledChange?.Invoke(RuleOwner);
        }
        
        public abstract bool ShouldApply();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsActive() => isActive;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string Description() => "Failed Description";

        /// <summary>
        /// True when the condition holds now, with the inversion applied.
        /// </summary>
        public bool Passes() => WillApply();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WillApply() => invertApplication ? !ShouldApply() : ShouldApply();
    }
}
