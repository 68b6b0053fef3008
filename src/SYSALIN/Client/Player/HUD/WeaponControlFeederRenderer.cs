/*
 * One part of a partial class. It pairs four inspector-set feeder group GameObjects (continuous
 * fire, charge-up, spin-up and beam) with four feeder component fields of matching kinds, plus a
 * HUD_WeaponControlScreen reference.
 */
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
	public partial class WeaponControlFeederRenderer : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[SerializeField]
		public GameObject continuousFireFeederGroup;

		[SerializeField]
		public GameObject chargeUpFeederGroup;

		[SerializeField]
		public GameObject spinUpFeederGroup;

		[SerializeField]
		public GameObject beamFeederGroup;

		public WeaponFeederContinous _continuousFireFeeder;

		public WeaponFeederChargeUp _chargeUpFeeder;

		public WeaponFeederSpinUp _spinUpFeeder;

		public WeaponFeederBeam _beamFeeder;
	}
}
