/*
 * Counts enhancement activations by the local player: either only engine trims or only other
 * enhancements, depending on IsEngineTrim.
 */
using System;
using SYSALIN.Client.Utils;
using Gameplay.Enhancements;
using Sirenix.OdinInspector;
using UnityEngine;
using Code.Utilities.Attributes;

public class PlayerMetricActivateEnhancementLocal : PlayerMetric
{
    [BoolToggleButtons("Engine Trims", "Enhancements")]
    public bool IsEngineTrim;

    public override void OnLoad()
    {
        var player = PlayerRef.Player;
        if(player)
        {
            // Removing the handler before adding it keeps it subscribed once, even if OnLoad runs
            // again.
            player.OnEnhancementActivated -= EnhancementActivated;
            player.OnEnhancementActivated += EnhancementActivated;
        }
    }

    public void EnhancementActivated(Enhancement enh)
    {
        if (IsEngineTrim == true && enh.Type != EnhancementType.Trim)
            return;
        else if(IsEngineTrim == false && enh.Type == EnhancementType.Trim)
            return;

        // Each activation of the selected kind adds one to progress and reports the change.
        CurrentProgress++;
        ProgressUpdated();
    }

    public override void OnUnload()
    {
        var player = PlayerRef.Player;
        if(player)
            player.OnEnhancementActivated -= EnhancementActivated;
    }
}
