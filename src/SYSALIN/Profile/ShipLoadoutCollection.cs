using SYSALIN.Objects;
using SYSALIN.Profile;
using Gameplay.CompositeWeapons;
using ResourceAssets;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	public interface IShipLoadoutController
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
	}

	/// <summary>
	/// Carryables and weapons are exposed as separate read-only lists.
	/// </summary>
	public interface IShipLoadoutProfile : IResourceAssetCollection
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
