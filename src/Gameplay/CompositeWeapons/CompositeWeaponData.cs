using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab;
using PlayFab.ClientModels;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using SYSALIN.Ship.Object;

namespace Gameplay.CompositeWeapons
{
	[CreateAssetMenu(menuName = "CG/Composite Weapons/Composite Weapon")]
	public class CompositeWeaponData : ScriptableObject, ISelfReferencingResourceAsset
	{
		public CompositeWeapon Data;

		/// <summary>
		/// Multiplies the weapon's damage of one damage type; 1 for a type none was set for.
		/// </summary>
		public class DamageMultipliers
		{
			private readonly System.Collections.Generic.Dictionary<Gameplay.Damage.DamageType, float> _multipliers =
				new System.Collections.Generic.Dictionary<Gameplay.Damage.DamageType, float>();

			public float this[Gameplay.Damage.DamageType damageType]
			{
				get => damageType != null && _multipliers.TryGetValue(damageType, out var multiplier) ? multiplier : 1f;
				set => _multipliers[damageType] = value;
			}
		}

		/// <summary>
		/// The damage multipliers by damage type that mutators set on the weapon.
		/// </summary>
		[System.NonSerialized]
		public DamageMultipliers DamageTypeModifiers = new DamageMultipliers();
		[SerializeField]
		public GUIDUnion assetGuid;
		
		/// <summary>
		/// The build box comes from a shared prefab and is handed this asset as its data.
		/// </summary>
		public CompositeWeaponBuildBox SpawnBuildBox(Vector3 position, Quaternion rotation)
		{
			var boxInstance = Instantiate(Desolate.WeaponBuildBoxPrefab, position, rotation);
			boxInstance.SetData(this);
			return boxInstance;
		}

		/// <summary>
		/// Lets the resource system read and assign the asset's own GUID.
		/// </summary>
		public GUIDUnion ContainerGuid
		{
			get => assetGuid;
			set => assetGuid = value;
		}

		public string DisplayName => name;

		/// <summary>
		/// A driving program asset by its key; empty when the weapon has none.
		/// </summary>
		[System.Serializable]
		public struct DrivingProgramReference
		{
			public string AssetKey;
		}

		/// <summary>
		/// The name players see; the asset's name when none is set.
		/// </summary>
		public string friendlyName;

		/// <summary>
		/// The module prefab a build box of this weapon builds.
		/// </summary>
		public CompositeWeaponModule ModulePrefab;

		/// <summary>
		/// Edge length of the weapon's cubic build size, in cells.
		/// </summary>
		public int SizeInCells = 1;

		public DrivingProgramReference DefaultDrivingProgramData;

		public string WeaponName => string.IsNullOrEmpty(friendlyName) ? name : friendlyName;

		/// <summary>
		/// The key the asset is saved under: its GUID.
		/// </summary>
		public string AssetKey => assetGuid.ToString();

		/// <summary>
		/// Hands out the module prefab that the build box places for this weapon.
		/// </summary>
		public void BuildInstance(CompositeWeaponBuildBox buildBox, out CompositeWeaponModule module)
		{
			module = ModulePrefab;
		}

	}
}
