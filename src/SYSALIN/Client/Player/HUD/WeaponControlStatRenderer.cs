/*
 * Holds a turret name TMP_Text label, an astral warning GameObject group, a
 * HUD_WeaponControlScreen reference and a stored last jump-check flag.
 */
using TMPro;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
	public class WeaponControlStatRenderer : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[Header("Properties")]
		[SerializeField]
		public TMP_Text turretNameLabel;

		[Space(15f)]
		[SerializeField]
		public GameObject astralWarningGroup;

		public bool _lastJumpCheck;
	}
}
