using Gameplay.Perks;
using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Player;
using Photon.Pun;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Layer in the perk chain: keeps the levels in the next layer and publishes them as the
	/// local player's room property, where each player's perk loader reads them.
	/// </summary>
	public class PhotonPerkSync : ChainOfResponsibility<IPlayerPerkData>, IPlayerPerkData
	{
		public Dictionary<PerkBuff, int> PerkBuffLevels => _successor?.PerkBuffLevels;
		public int ActiveLoudoutIndex => _successor?.ActiveLoudoutIndex ?? 0;
		public List<PerkLoadout> Loadouts => _successor?.Loadouts;
		public List<GlobalUpgradeDef> PerkLoadout => _successor?.PerkLoadout;
		public List<GlobalUpgradeDef> ActiveGlobalUpgrades => _successor?.ActiveGlobalUpgrades;
		public List<GlobalUpgradeDef> ActiveShipUpgrades => _successor?.ActiveShipUpgrades;

		/// <summary>
		/// Passes the loadout on to the next layer, where there is one.
		/// </summary>
		public void SetPerkLoadout(List<GlobalUpgradeDef> perks)
		{
			_successor?.SetPerkLoadout(perks);
		}

		/// <summary>
		/// Publishes the levels as five ints a perk: its GUID's four parts, then its level.
		/// </summary>
		public void UpdatePerkBuffLevels()
		{
			var serialized = new List<int>();
			if (PerkBuffLevels != null)
			{
				foreach (var pair in PerkBuffLevels)
				{
					var guid = pair.Key.assetGuid;
					serialized.AddRange(new[] { guid.d0, guid.d1, guid.d2, guid.d3, pair.Value });
				}
			}

			PhotonNetwork.LocalPlayer?.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { CloneStarConstants.PERK_BUFF_LEVELS, serialized.ToArray() } });
		}

		public void SetPerkBuffLevel(PerkBuff perkBuff, int level)
		{
			_successor?.SetPerkBuffLevel(perkBuff, level);
			UpdatePerkBuffLevels();
		}

		public void LevelUpPerkBuff(PerkBuff perkBuff)
		{
			_successor?.LevelUpPerkBuff(perkBuff);
			UpdatePerkBuffLevels();
		}

		public void SetActiveLoadoutIndex(int index)
		{
			_successor?.SetActiveLoadoutIndex(index);
			UpdatePerkBuffLevels();
		}
	}
}
