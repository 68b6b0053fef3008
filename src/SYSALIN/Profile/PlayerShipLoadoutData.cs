using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// The player's saved ship loadouts, and the save format version they are written in.
	/// </summary>
	[Serializable]
	public partial class PlayerShipLoadoutData : IShipLoadoutController
	{
		[SerializeField] public string version;
		[SerializeField] public List<ShipLoadoutProfile> loadoutProfiles = new List<ShipLoadoutProfile>();

		/// <summary>
		/// Loadouts kept in an older save format, written back as they were given.
		/// </summary>
		public List<object> loadouts = new List<object>();

		public IReadOnlyList<IShipLoadoutProfile> Loadouts => loadoutProfiles;

		public void CreateNewLoadout(ShipLoadoutProfile loadoutProfile)
		{
			loadoutProfiles.Add(loadoutProfile);
		}

		public void RemoveLoadout(string name)
		{
			loadoutProfiles.RemoveAll(profile => profile != null && profile.Description != null && profile.Description.Name == name);
		}

		public void SetVersion(Version newVersion)
		{
			version = newVersion.ToString();
		}

		public void SetLoadouts<T>(List<T> newLoadouts)
		{
			loadouts = new List<object>();
			foreach (T loadout in newLoadouts)
			{
				loadouts.Add(loadout);
			}
		}
	}
}
