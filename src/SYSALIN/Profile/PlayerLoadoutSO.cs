/*
 * Holds one player-loadout choice as a Unity asset that can be made from the editor's create menu.
 * Other code can read it back either as a PlayerLoadoutData carrying the same nine references or
 * as a list of their GUIDs.
 */
using SYSALIN.Client.PlayerData;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	[CreateAssetMenu(menuName = "SYSALIN/Player Profile/Player Loadout", fileName = "playerLoadout")]
	public class PlayerLoadoutSO : ScriptableObject
	{
		[SerializeField]
		public HelmetCosmetic helmet;
		[SerializeField]
		public SuitCosmetic suit;
		[SerializeField]
		public SYSALIN.Client.PlayerData.ProjectionCosmetic projection;
		[SerializeField]
		public JetpackItem jetPack;
		[SerializeField]
		public PlayerJetpackTrail jetpackTrail;
		[SerializeField]
		public ChestCosmetic chest;
		[SerializeField]
		public ColorSchemeCosmetic colorScheme;
		[SerializeField]
		public ShoulderCosmetic shoulder;
		[SerializeField]
		public PlayerFlashlight flashLight;

		public PlayerLoadoutData Get()
		{
			return new PlayerLoadoutData
			{
				helmet = this.helmet,
				suit = this.suit,
				projection = this.projection,
				jetPack = this.jetPack,
				jetpackTrail = this.jetpackTrail,
				chest = this.chest,
				colorScheme = this.colorScheme,
				shoulder = this.shoulder,
				flashLight = this.flashLight
			};
		}
		/// <summary>
		/// Returns nine GUIDs in a fixed order: helmet, suit, projection, jetpack, trail, chest,
		/// color scheme, shoulder, flashlight. The jetpack contributes its assetGUID field rather
		/// than a guid field.
		/// </summary>
		public List<GUIDUnion> GetItems()
		{
			List<GUIDUnion> itemList = new()
			{
				helmet.guid,
				suit.guid,
				projection.guid,
				jetPack.assetGUID,
				jetpackTrail.guid,
				chest.guid,
				colorScheme.guid,
				shoulder.guid,
				flashLight.guid
			};
			return itemList;
		}
	}
}
