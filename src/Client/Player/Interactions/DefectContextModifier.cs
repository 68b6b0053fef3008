/*
 * Binds to a DefectSystem and, when it reports a current defect, adds that defect's name,
 * progress, description and material cost to the context info. The occurrence, resolution and
 * resolution-state events all raise DataChanged so the view is rebuilt.
 */
using Gameplay.Defects;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class DefectContextModifier : ContextInfoModifier
    {
        /// <summary>
        /// FormerlySerializedAs keeps values that were saved under the two older field names.
        /// </summary>
        [FormerlySerializedAs("Defects"), FormerlySerializedAs("DefectSystem")]
        [SerializeField]
        public DefectSystem defectSystem;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // A null system leaves the modifier unsubscribed, and Modify then does nothing.
            if (this.defectSystem != null)
            {
                this.defectSystem.OnDefectOccurred += this.OnDefectChanged;
                this.defectSystem.OnDefectResolved += this.OnDefectChanged;
                this.defectSystem.OnDefectResolutionState += this.OnDefectChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDefectChanged(Defect d)
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            if (this.defectSystem == null)
            {
                return;
            }

            // With no current defect the model is left as it was.
            if (!this.defectSystem.TryGetDefect(out var currentDefect))
            {
                return;
            }

            // The line is appended rather than replaced, so the base header stays on the first
            // line. Progress is formatted with no decimals, so 42.6 shows as 43%.
            c.Header += $"\n<color=red>{currentDefect.DefectName} ({currentDefect.ResolutionProgressInPercentage.ToString("0")}%)</color>";
            c.Subtitle = currentDefect.DefectDescription;
            // Both amounts are rounded up: a TotalResult of 12.1 against a MaxResolutionValue of
            // 20 gives 13/20.
            c.CostsBlock += $"{Environment.NewLine}" +
                $"Required Material: <b><color=yellow>{Mathf.CeilToInt(currentDefect.TotalResult)}</b>" +
                $"/<color=red>{Mathf.CeilToInt(currentDefect.MaxResolutionValue)}</color>";
        }
    }
}
