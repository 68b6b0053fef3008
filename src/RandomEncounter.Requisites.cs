using System.Collections.Generic;
using SYSALIN.Game.Scenarios;

/// <summary>
/// What must stand for the encounter to happen.
/// </summary>
public partial class RandomEncounter
{
    public List<ScenarioRequirement> requisites = new List<ScenarioRequirement>();
}
