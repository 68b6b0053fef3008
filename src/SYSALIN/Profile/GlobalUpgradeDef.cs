using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// A perk that applies to the whole crew; Cost counts against the profile's perk limit.
	/// </summary>
	[CreateAssetMenu(menuName = "SYSALIN/Player Profile/Global Upgrade", fileName = "Perk_")]
	public class GlobalUpgradeDef : SelfReferencingScriptableObject, ItemDef
	{
		[SerializeField] public int cost = 1;

		public GUIDUnion Guid => assetGuid;

		public int Cost => cost;
	}
}
