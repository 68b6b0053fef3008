using System.Collections.Generic;
using ResourceAssets;

/// <summary>
/// GameSession's sectors made again for a preserved session: one per sector asset of the quest,
/// then the additional ones, numbered in that order.
/// </summary>
public partial class GameSession
{
    public void createInitialPreserveSectors()
    {
        AvailableSectors.Clear();
        var sectorRefs = new List<ScriptableObjectRef>();
        var quest = SessionQuestAsset?.Asset;
        if (quest != null && quest.SectorAssets != null)
        {
            sectorRefs.AddRange(quest.SectorAssets);
        }
        if (AdditionalSectors != null)
        {
            sectorRefs.AddRange(AdditionalSectors);
        }

        for (int i = 0; i < sectorRefs.Count; i++)
        {
            var definition = sectorRefs[i]?.Asset as Code.Gameplay.Sector;
            string name = definition != null ? definition.name : $"Sector {i}";
            AvailableSectors[i] = new GameSessionSector(name, i, definition);
        }
    }
}
