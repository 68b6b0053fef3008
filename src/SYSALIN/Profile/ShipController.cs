using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// A ship prefab in the pre-0.4.0 ship list, with its starting weapon for each ship rarity.
	/// </summary>
	public class ShipController : MonoBehaviour
	{
		public GameObject[] startWeaponPrefabs = new GameObject[0];
	}
}
