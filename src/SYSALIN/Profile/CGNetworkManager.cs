using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Holds the networked game's shared data: the ship prefabs, the default player loadout, the
	/// perks and the achievements.
	/// </summary>
	public partial class CGNetworkManager
	{
		private static CGNetworkManager _instance;

		public static CGNetworkManager instance => _instance ??= new CGNetworkManager();

		public NetworkData networkData = new NetworkData();

		/// <summary>
		/// The lists the game shares between players.
		/// </summary>
		public class NetworkData
		{
			public List<GameObject> shipDb = new List<GameObject>();
			public PlayerLoadoutSO defaultPlayerLoadout;
			public List<GlobalUpgradeDef> perks = new List<GlobalUpgradeDef>();
			public List<AchievementDef> achievements = new List<AchievementDef>();
		}
	}
}
