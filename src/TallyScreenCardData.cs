/*
 * Serializable data for one tally card: context, objective state, reward list, difficulty
 * modifier, and whether it represents an objective.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.Scenarios;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Rewards;
using ContextInfo = Client.Player.Interactions.ContextInfo;

[Serializable]
public partial class TallyScreenCardData
{
    public ContextInfo Context;
    public ObjectiveState State;
    public List<RewardModel> Rewards;
    public DifficultyModifier DifficultyModifier;
    public bool isObjective;
}
