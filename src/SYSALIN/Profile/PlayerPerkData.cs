using System;
using System.Collections.Generic;
using Gameplay.Perks;
using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// The player's perks: the level of each perk buff, the saved perk loadouts with the active
	/// one's index, and the equipped crew perks.
	/// </summary>
	[Serializable]
	public class PlayerPerkData : IPlayerPerkData
	{
		[SerializeField] public int activeLoadoutIndex;
		[SerializeField] public List<PerkLoadout> loadouts = new List<PerkLoadout>();
		[SerializeField] public List<GlobalUpgradeDef> perkLoadout = new List<GlobalUpgradeDef>();
		[SerializeField] public List<GlobalUpgradeDef> activeGlobalUpgrades = new List<GlobalUpgradeDef>();
		[SerializeField] public List<GlobalUpgradeDef> activeShipUpgrades = new List<GlobalUpgradeDef>();

		[NonSerialized] private readonly Dictionary<PerkBuff, int> perkBuffLevels = new Dictionary<PerkBuff, int>();

		public PlayerPerkData()
		{
		}

		/// <summary>
		/// Takes the saved loadouts and makes the one at the index active.
		/// </summary>
		public PlayerPerkData(List<PerkLoadout> loadouts, int activeLoadoutIndex)
		{
			this.loadouts = loadouts ?? new List<PerkLoadout>();
			SetActiveLoadoutIndex(activeLoadoutIndex);
		}

		public Dictionary<PerkBuff, int> PerkBuffLevels => perkBuffLevels;
		public int ActiveLoudoutIndex => activeLoadoutIndex;
		public List<PerkLoadout> Loadouts => loadouts;
		public List<GlobalUpgradeDef> PerkLoadout => perkLoadout;
		public List<GlobalUpgradeDef> ActiveGlobalUpgrades => activeGlobalUpgrades;
		public List<GlobalUpgradeDef> ActiveShipUpgrades => activeShipUpgrades;

		public void SetPerkBuffLevel(PerkBuff perkBuff, int level)
		{
			if (perkBuff == null)
			{
				return;
			}

			perkBuffLevels[perkBuff] = level;
			ActiveLoadout().PerkLevels[perkBuff.assetGuid] = level;
		}

		public void LevelUpPerkBuff(PerkBuff perkBuff)
		{
			if (perkBuff == null)
			{
				return;
			}

			perkBuffLevels.TryGetValue(perkBuff, out int level);
			SetPerkBuffLevel(perkBuff, level + 1);
		}

		/// <summary>
		/// Makes the loadout at the index active, creating loadouts up to it where they are
		/// missing, and takes its perk levels; a negative index counts as 0.
		/// </summary>
		public void SetActiveLoadoutIndex(int index)
		{
			activeLoadoutIndex = System.Math.Max(0, index);
			PerkLoadout active = ActiveLoadout();

			perkBuffLevels.Clear();
			foreach (KeyValuePair<GUIDUnion, int> entry in active.PerkLevels)
			{
				if (GUIDUnion.GetAssetFromGUID(entry.Key)?.Asset is PerkBuff perkBuff)
				{
					perkBuffLevels[perkBuff] = entry.Value;
				}
			}
		}

		public void SetPerkLoadout(List<GlobalUpgradeDef> perks)
		{
			perkLoadout = perks ?? new List<GlobalUpgradeDef>();
		}

		private PerkLoadout ActiveLoadout()
		{
			while (loadouts.Count <= activeLoadoutIndex)
			{
				loadouts.Add(new PerkLoadout(loadouts.Count, (Dictionary<GUIDUnion, int>)null));
			}

			return loadouts[activeLoadoutIndex];
		}
	}
}
