using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// A weapon in the pre-0.4.0 weapon list: its prefab and its id.
	/// </summary>
	public class WeaponDef : SelfReferencingScriptableObject
	{
		public GameObject prefab;

		public GUIDUnion Guid => assetGuid;
	}
}
