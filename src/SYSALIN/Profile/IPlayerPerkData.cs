using SYSALIN.Client.Combat;
using SYSALIN.Profile;
using Gameplay.Perks;
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	public interface IPlayerPerkData
	{
		/// <summary>
		/// Each perk buff maps to its current level.
		/// </summary>
		Dictionary<PerkBuff, int> PerkBuffLevels { get; }
		void SetPerkBuffLevel(PerkBuff perkBuff, int level);
		void LevelUpPerkBuff(PerkBuff perkBuff);
		/// <summary>
		/// ActiveLoudoutIndex is an index into Loadouts and must stay within its bounds.
		/// </summary>
		void SetActiveLoadoutIndex(int index);
		int ActiveLoudoutIndex { get; }
		List<PerkLoadout> Loadouts { get; }
	}
}
