/*
 * Gives the same reactor description as PowerProviderContextModifier, plus details of the
 * provider's current defect. It adds the defect's name with progress and its description to the
 * subtitle, and appends the required material to the costs block. It subscribes only to the defect
 * stack event, so fuse socket changes alone do not raise DataChanged here.
 */
using SYSALIN.Objects;
using SYSALIN.Space;
using Gameplay;
using Gameplay.Carryables;
using Gameplay.Power;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class PowerProviderDefectsContextModifier : ContextInfoModifier
    {
        [SerializeField]
        public PowerProvider powerProvider;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Missing links log a warning and leave the modifier unsubscribed, and Modify returns
            // early in the same case.
            if (this.powerProvider == null || this.powerProvider.PowerFuseManager == null)
            {
                Debug.LogWarning("Power provider should be linked");
                return;
            }

            this.powerProvider.OnDefectStackChange += this.ChangeState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeState()
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            if (this.powerProvider == null || this.powerProvider.PowerFuseManager == null)
            {
                return;
            }

            c.Icon = this.TryGetIconFromWorldObject(c.DataSource);

            // Present fuses over DefaultValueDamagedFuse, for example "3/4".
            c.StatusTextRight = this.powerProvider.PowerFuseManager.FusePresentCount + "/"
                + this.powerProvider.DefaultValueDamagedFuse;

            // A failed reactor shows the fuse info, the output it lacks and "Offline", and skips
            // all defect lines.
            if (this.powerProvider != null &&
                this.powerProvider.PowerFuseManager != null &&
                this.powerProvider.PowerFuseManager.CurrentState == PowerFuseManager.ReactorState.ReactorFailed)
            {
                c.Subtitle = $"Reactor fuses: {this.powerProvider.PowerFuseManager.FuseStateInfo }.{Environment.NewLine}" +
                    $"Reactor lacks fuses to reach {this.powerProvider.ProvideValue} MW";
                c.StatusTextLeft = "Offline";
                return;
            }

            c.Subtitle = $"Reactor fuses: {this.powerProvider.PowerFuseManager.FuseStateInfo }.{Environment.NewLine}" +
                $"Reactor can sustain output of {this.powerProvider.ProvideValue} MW";

            // Adds the reduced-output line for any state other than Normal and ReactorFailed.
            if (this.powerProvider.PowerFuseManager != null &&
                this.powerProvider.PowerFuseManager.CurrentState != PowerFuseManager.ReactorState.ReactorFailed &&
                this.powerProvider.PowerFuseManager.CurrentState != PowerFuseManager.ReactorState.Normal)
            {
                c.Subtitle += $"{Environment.NewLine}Reactor can sustain only {this.powerProvider.DefaultValue}/{this.powerProvider.MaxValue} MW";
            }

            if (this.powerProvider.CurrentDefectProvider != null)
            {
                c.Subtitle += $"{Environment.NewLine}<color=red>Active defects: {this.powerProvider.CurrentDefectProvider.DefectCount}</color>";
            
                // The detail lines follow the count only when the defect provider reports a
                // current defect.
                if (this.powerProvider.CurrentDefectProvider.TryGetDefect(out var currentDefect))
                {
                    // Progress is shown with no decimals, so 42.6 shows as 43%.
                    c.Subtitle += $"{Environment.NewLine}<color=red>{currentDefect.DefectName} ({currentDefect.ResolutionProgressInPercentage.ToString("0")}%)</color>";                    
                    c.Subtitle += $"{Environment.NewLine}{currentDefect.DefectDescription}";                    
                    // Appended after a new line, with both amounts rounded up, so 7.2 of 15 gives
                    // 8/15.
                    c.CostsBlock += $"{Environment.NewLine}" +
                        $"Required Material: <b><color=yellow>{Mathf.CeilToInt(currentDefect.TotalResult)}</b>" +
                        $"/<color=red>{Mathf.CeilToInt(currentDefect.MaxResolutionValue)}</color>";                
                }
            }
            // Cleared on every non-failed pass, so only the failed branch leaves left status text.
            c.StatusTextLeft = null;
        }
    }
}
