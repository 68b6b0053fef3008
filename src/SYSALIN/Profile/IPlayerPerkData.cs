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

		/// <summary>
		/// The equipped crew perks, in slot order.
		/// </summary>
		List<GlobalUpgradeDef> PerkLoadout => new List<GlobalUpgradeDef>();

		void SetPerkLoadout(List<GlobalUpgradeDef> perks)
		{
		}

		List<GlobalUpgradeDef> ActiveGlobalUpgrades => new List<GlobalUpgradeDef>();
		List<GlobalUpgradeDef> ActiveShipUpgrades => new List<GlobalUpgradeDef>();

		/// <summary>
		/// The perk levels bought so far, summed over every perk.
		/// </summary>
		int GetTotalPerkPartsOwned()
		{
			int total = 0;
			if (PerkBuffLevels != null)
			{
				foreach (int level in PerkBuffLevels.Values)
				{
					total += level;
				}
			}

			return total;
		}

		/// <summary>
		/// The perk points a profile of this level has earned: one a level.
		/// </summary>
		int GetAvailablePerkPoints(int level) => level;
	}
}
