/*
 * Shows one assigned Defect as the whole context info. The name becomes the header and the
 * description the subtitle, the icon can come from the first modifier, and a material cost appears
 * only while the defect is resolvable. The defect's state-change event raises DataChanged.
 */
using Gameplay.Defects;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class DefectItemContextModifier : ContextInfoModifier
    {
        public Defect Defect;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            if (this.Defect != null)
            {
                this.Defect.OnStateChanged += this.OnDefectChanged;
            }
        }

        /// <summary>
        /// When set, the icon comes from the first modifier's socketed item, if it has one.
        /// </summary>
        [SerializeField]
        public bool useFirstModifierAsIcon;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDefectChanged(Defect defect)
        {
            this.DataChanged?.Invoke();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            var defect = this.Defect;

            if (defect == null)
            {
                return;
            }

            // Any missing link in the chain keeps the existing icon: no modifiers, a null first
            // entry, or no socketed icon.
            if (this.useFirstModifierAsIcon && defect?.Modifiers?.Length > 0 && defect.Modifiers[0] != null
                && defect.Modifiers[0].TryGetSocketedItemIcon(out var icon))
            {
                c.Icon = icon;
            }
            c.Header = defect.DefectName;
            c.Subtitle = defect.DefectDescription;
            // Any other state sets CostsBlock to null, which clears cost text an earlier modifier
            // wrote.
            if (defect.State == DefectResolutionState.Resolvable)
            {
                // Both amounts are rounded up, so a TotalResult of 4.2 out of 10 shows as 5/10.
                c.CostsBlock = $"Required Material: <b><color=yellow>{Mathf.CeilToInt(defect.TotalResult)}</b>" +
                    $"/<color=red>{Mathf.CeilToInt(defect.MaxResolutionValue)}</color>";                
            }
            else
            {
                c.CostsBlock = null;
            }
        }
    }
}
