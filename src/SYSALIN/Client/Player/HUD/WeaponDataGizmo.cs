/*
 * Holds TMP_Text labels for range and spread amounts, the GameObject containing the spread label,
 * a HUD_WeaponControlScreen reference and a CompositeWeaponModule field.
 */
using TMPro;
using UnityEngine;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
	public class WeaponDataGizmo : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[SerializeField]
		public TMP_Text rangeAmountLabel;

		[SerializeField]
		public GameObject spreadAmountContainer;

		[SerializeField]
		public TMP_Text spreadAmountLabel;

		public CompositeWeaponModule weapon;
	}
}
