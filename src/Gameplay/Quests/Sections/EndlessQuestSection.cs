using System.Collections.Generic;
using Gameplay.Quests;

/// <summary>
/// A section of an endless quest: loading its data puts its sectors in index order.
/// </summary>
public class EndlessQuestSection : GameSessionSection
{
    public readonly EndlessQuest Quest;

    public EndlessQuestSection(EndlessQuest quest)
    {
        Quest = quest;
    }

    public void LoadSectionData(EndlessQuestSectionData sectionData)
    {
        SectionData = sectionData ?? new EndlessQuestSectionData();
        sectors = new List<GameSessionSector>();
        var indices = new List<int>(SectionData.SectorDataBySector.forward.Keys);
        indices.Sort();
        foreach (int index in indices)
        {
            sectors.Add(SectionData.SectorDataBySector[index]);
        }
    }
}

/// <summary>
/// An endless quest section the master client creates and hosts for everyone.
/// </summary>
public class HostableEndlessQuestSection : EndlessQuestSection
{
    public HostableEndlessQuestSection(EndlessQuest quest) : base(quest)
    {
    }
}
