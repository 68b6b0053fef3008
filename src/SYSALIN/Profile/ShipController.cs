using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// A ship prefab in the pre-0.4.0 ship list, with its starting weapon for each ship rarity.
	/// </summary>
	public class ShipController : MonoBehaviour
	{
		public GameObject[] startWeaponPrefabs = new GameObject[0];

		/// <summary>
		/// The rarity this ship prefab is; its rarity-specific visuals are turned on from it.
		/// </summary>
		public SYSALIN.Ship.Object.RarityType Rarity;
	}
}
