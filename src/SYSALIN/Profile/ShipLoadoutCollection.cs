using SYSALIN.Objects;
using SYSALIN.Profile;
using Gameplay.CompositeWeapons;
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	public partial interface IShipLoadoutController
	{
		/// <summary>
		/// Read-only; change loadouts through CreateNewLoadout and RemoveLoadout.
		/// </summary>
		IReadOnlyList<IShipLoadoutProfile> Loadouts { get; }
		void CreateNewLoadout(ShipLoadoutProfile loadoutProfile);
		/// <summary>
		/// Loadouts are removed by name, so names should be unique to target one loadout.
		/// </summary>
		void RemoveLoadout(string name);

		/// <summary>
		/// The loadouts as last saved, read into the given save format; none saved gives an empty
		/// list.
		/// </summary>
		List<T> ReadLoadoutsAs<T>()
		{
			SaveDataAsset save = SaveDataUtility.LoadAssetData("playerLoadouts");
			if (string.IsNullOrEmpty(save.json))
			{
				return new List<T>();
			}

			Newtonsoft.Json.Linq.JToken saved = Newtonsoft.Json.Linq.JObject.Parse(save.json)["loadouts"];
			return saved?.ToObject<List<T>>() ?? new List<T>();
		}

		/// <summary>
		/// The save format version the loadouts are written in.
		/// </summary>
		void SetVersion(System.Version version)
		{
		}

		/// <summary>
		/// Replaces the saved loadouts with these, written in their save format.
		/// </summary>
		void SetLoadouts<T>(List<T> loadouts)
		{
		}
	}

	/// <summary>
	/// Carryables and weapons are exposed as separate read-only lists.
	/// </summary>
	public partial interface IShipLoadoutProfile : IResourceAssetCollection
	{
		IReadOnlyList<CarryableObject> CarryableLoadout { get; }
		IReadOnlyList<CompositeWeaponData> WeaponLoadout { get; }
		ShipLoadoutDescription Description { get; }

		void AddToLoadout(IResourceAsset item);
		void RemoveFromLoadout(IResourceAsset item);
		/// <summary>
		/// Removal is possible by asset or by GUID.
		/// </summary>
		void RemoveFromLoadout(GUIDUnion item);
	}
}
