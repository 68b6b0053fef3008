using Gameplay.Perks;
using System.Collections.Generic;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Player;
using Photon.Pun;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Layer in the perk chain; PerkBuffLevels and Loadouts stay null and all setters do nothing.
	/// </summary>
	public class PhotonPerkSync : ChainOfResponsibility<IPlayerPerkData>, IPlayerPerkData
	{
		public Dictionary<PerkBuff, int> PerkBuffLevels { get; }
		public int ActiveLoudoutIndex { get; }
		public List<PerkLoadout> Loadouts { get; }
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
		}

		public void LevelUpPerkBuff(PerkBuff perkBuff)
		{
		}

		/// <summary>
		/// The index is ignored; ActiveLoudoutIndex stays 0.
		/// </summary>
		public void SetActiveLoadoutIndex(int index)
		{
		}
	}
}
