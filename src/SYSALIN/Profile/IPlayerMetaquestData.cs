/*
 * Tracks metaquests: the last completion time of each quest, which quests are available,
 * refreshing availability, and a reset.
 */
using ResourceAssets;
using System.Collections.Generic;

namespace SYSALIN.Profile
{
	public interface IPlayerMetaquestData
	{
		Dictionary<GUIDUnion, long> LastQuestCompletionTime { get; }
		List<GUIDUnion> AvailableQuests { get; }
		bool SetQuestComplete(GUIDUnion questId);
		bool IsQuestAvailable(GUIDUnion questId);
		void RefreshQuestAvailability();
		void Reset();
	}
}
