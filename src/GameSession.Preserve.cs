using System.Collections.Generic;

/// <summary>
/// GameSession as it is preserved between sessions: its quest with the cleared sectors and the
/// one in play, and the ship's state.
/// </summary>
public partial class GameSession
{
	public PreservedPlayerShip PreservedShipData => PreservedPlayerShip;

	public PreservedQuest ToPreservedQuest()
	{
		var preserved = new PreservedQuest
		{
			QuestAsset = SessionQuestAsset != null ? SessionQuestAsset.GUID : default,
			Seed = Seed,
			CurrentSector = ActiveSectorId,
			CompletedSectors = new List<PreservedQuest.CompletedSector>()
		};
		foreach (var sector in AvailableSectors)
		{
			if (sector.Value.IsClear)
			{
				preserved.CompletedSectors.Add(new PreservedQuest.CompletedSector
				{
					SectorId = sector.Key,
					Status = SectorCompletionStatus.Completed
				});
			}
		}
		return preserved;
	}
}
