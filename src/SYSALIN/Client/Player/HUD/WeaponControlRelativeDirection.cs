/*
 * Holds only a HUD_WeaponControlScreen reference and a rotator Transform, both set in the
 * inspector.
 */
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
	public class WeaponControlRelativeDirection : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[Header("Properties")]
		[SerializeField]
		public Transform rotator;
	}
}
