/*
 * Result structs of quest generation. One is an objective with the sectors it used. The other is a
 * section with the objective definitions and sectors it used, whether to advance the chapter, and
 * the next sector ID.
 */
using System.Collections.Generic;
using Code.Gameplay;
using Gameplay.Quests;
using ResourceAssets;

public struct QuestObjectiveGenerationResults
{
    public SYSALIN.Game.Scenarios.Objective Objective;
    public List<Sector> UsedSectors;
}

public struct QuestSectionGenerationResults
{
    public List<ObjectiveDataRef> UsedMainObjectiveDefinitions;
    public List<Sector> UsedSectors;
    public GameSessionSection Section;
    public bool IncrementChapter;
    public int NextSectorId;
}
