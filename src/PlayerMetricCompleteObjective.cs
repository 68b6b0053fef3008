/*
 * Counts completions of chosen objectives in the current crew game session by subscribing to the
 * session's objective state changes while loaded.
 */
using System.Collections.Generic;
using SYSALIN.Game.Scenarios;
using ResourceAssets;
using UnityEngine;

public class PlayerMetricCompleteObjective : PlayerMetric
{
    public DifficultyModifier DifficultyModifier;

    [ObjectiveRef] 
    public List<ObjectiveDataRef> ValidObjectives;

    public int MaxPlayerCount;

    public override void OnLoad()
    {
        CrewGame scenero = CrewGame.Instance;
        if (scenero != null)
        {
            // Removing the handler first keeps a single subscription across repeated loads.
            scenero.Session.ObjectiveStateChanged -= OnObjectiveStateChanged;
            scenero.Session.ObjectiveStateChanged += OnObjectiveStateChanged;
        }
    }

    public override void OnUnload()
    {
        CrewGame scenero = CrewGame.Instance;
        if (scenero != null)
            scenero.Session.ObjectiveStateChanged -= OnObjectiveStateChanged;
    }

    public void OnObjectiveStateChanged(Objective objective, ObjectiveState state)
    {
        // We don't want objectives of the 0 recursion-level which would be the prime objectives
        if (state != ObjectiveState.Completed || objective.DepthInTree <= 0)
            return;

        // Each list entry whose data matches the objective's asset adds one, so an objective
        // listed twice counts twice. Entries whose data cannot be resolved are skipped.
        foreach (ObjectiveDataRef dataRef in ValidObjectives)
        {
            if (!dataRef.TryGetData(out ObjectiveData data))
                continue;

            if (objective.Asset != data)
                continue;

            CurrentProgress++;
            ProgressUpdated();
        }
    }
}
