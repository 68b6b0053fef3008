using Gameplay.Perks;
using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Player;
using Photon.Pun;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Layer in the perk chain: reads and changes go to the next layer.
	/// </summary>
	public class PhotonPerkSync : ChainOfResponsibility<IPlayerPerkData>, IPlayerPerkData
	{
		public Dictionary<PerkBuff, int> PerkBuffLevels => _successor?.PerkBuffLevels;
		public int ActiveLoudoutIndex => _successor?.ActiveLoudoutIndex ?? 0;
		public List<PerkLoadout> Loadouts => _successor?.Loadouts;
		public List<GlobalUpgradeDef> PerkLoadout { get; } = new List<GlobalUpgradeDef>();
		public List<GlobalUpgradeDef> ActiveGlobalUpgrades { get; } = new List<GlobalUpgradeDef>();
		public List<GlobalUpgradeDef> ActiveShipUpgrades { get; } = new List<GlobalUpgradeDef>();

		/// <summary>
		/// Passes the loadout on to the next layer, where there is one.
		/// </summary>
		public void SetPerkLoadout(List<GlobalUpgradeDef> perks)
		{
			_successor?.SetPerkLoadout(perks);
		}

		public void UpdatePerkBuffLevels()
		{
		}

		public void SetPerkBuffLevel(PerkBuff perkBuff, int level)
		{
			_successor?.SetPerkBuffLevel(perkBuff, level);
		}

		public void LevelUpPerkBuff(PerkBuff perkBuff)
		{
			_successor?.LevelUpPerkBuff(perkBuff);
		}

		public void SetActiveLoadoutIndex(int index)
		{
			_successor?.SetActiveLoadoutIndex(index);
		}
	}
}
