using SYSALIN.Ship;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
	/// <summary>
	/// Serializable; as a Unity-serialized enum, reordering members changes stored values.
	/// </summary>
	[System.Serializable]
	public enum LifeState
	{
		Alive,
		Dead,

		/// <summary>
		/// Down but not dead: the lifeform can still be revived.
		/// </summary>
		Incapacitated,

		/// <summary>
		/// On the way to death: the dying moments before the lifeform is dead.
		/// </summary>
		Dying,

		/// <summary>
		/// Out of action for now, and back in it without a revive.
		/// </summary>
		Disabled
	}

	public enum InscriptionType
	{
		None,
		RequiringBlank,
		IsBlank
	}

	/// <summary>
	/// Byte-backed; Special is pinned at 255, so new rarities can take values after Legendary
	/// without colliding.
	/// </summary>
	public enum RarityType : byte
	{
		None,
		Common,
		Rare,
		Epic,
		Legendary, 

		/// <summary>
		/// One past the highest ordinary rarity: rarities are raised only below it.
		/// </summary>
		MAX,

		/// <summary>
		/// Rarities that the power containers' labels name; they stand after MAX so the reward
		/// pool's one-step raises keep to the ordinary range.
		/// </summary>
		Uncommon,
		Mythic,
		Special = 255
	}
}
