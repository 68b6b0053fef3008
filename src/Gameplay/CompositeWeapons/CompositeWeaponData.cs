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
		
	}
}
