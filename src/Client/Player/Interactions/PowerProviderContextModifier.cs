/*
 * Describes a PowerProvider's reactor. It shows the fuse count as the right status text, fuse
 * state and output in the subtitle, and the defect count. A reduced-output line is added when the
 * reactor is neither normal nor failed. Init subscribes each associated fuse socket's acquire and
 * remove events and the defect stack event, all of which raise DataChanged.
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
    public class PowerProviderContextModifier : ContextInfoModifier
    {
        [SerializeField]
        public PowerProvider powerProvider;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Without a linked provider and fuse manager nothing is subscribed, and Modify also
            // returns early.
            if (powerProvider == null || powerProvider.PowerFuseManager == null)
            {
                Debug.LogWarning("Power provider should be linked");
                return;
            }

            foreach (var powerFuseProvider in this.powerProvider.PowerFuseManager.AssociatedFuseSockets)
            {
                // Null entries in the socket list are skipped.
                if (powerFuseProvider != null)
                {
                    powerFuseProvider.OnAcquireCarryable += this.ChangeState;
                    powerFuseProvider.OnRemoveCarryable += this.ChangeState;
                }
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

            // A failed reactor gets its own subtitle and "Offline". It returns before the output,
            // reduced-output and defect lines.
            if (this.powerProvider != null && 
                this.powerProvider.PowerFuseManager != null && 
                this.powerProvider.PowerFuseManager.CurrentState == PowerFuseManager.ReactorState.ReactorFailed)
            {
                c.Subtitle = $"Reactor fuses: {this.powerProvider.PowerFuseManager.FuseStateInfo }.{Environment.NewLine}" +
                    $"Reactor lacks fuses to reach {this.powerProvider.ProvideValue} MW";
                c.StatusTextLeft = "Offline";
                return;
            }

            // Replaces any earlier subtitle, and the lines below are appended to it.
            c.Subtitle = $"Reactor fuses: {this.powerProvider.PowerFuseManager.FuseStateInfo }.{Environment.NewLine}" +
                $"Reactor can sustain output of {this.powerProvider.ProvideValue} MW";

            // Any state other than Normal and ReactorFailed adds the DefaultValue/MaxValue line,
            // such as "Reactor can sustain only 20/40 MW".
            if (this.powerProvider.PowerFuseManager != null && 
                this.powerProvider.PowerFuseManager.CurrentState != PowerFuseManager.ReactorState.ReactorFailed && 
                this.powerProvider.PowerFuseManager.CurrentState != PowerFuseManager.ReactorState.Normal)
            {
                c.Subtitle += $"{Environment.NewLine}Reactor can sustain only {this.powerProvider.DefaultValue}/{this.powerProvider.MaxValue} MW";
            }

            if (this.powerProvider.CurrentDefectProvider != null)
            {
                c.Subtitle += $"{Environment.NewLine}<color=red>Active defects: {this.powerProvider.CurrentDefectProvider.DefectCount}</color>";
            }
            // Cleared on every non-failed pass, so only the failed branch leaves left status text.
            c.StatusTextLeft = null;
        }
    }
}
