/*
 * Holds the references and flags for a spin-up reticle: a feeder renderer, spin and full arc
 * objects, a rotation source, and spin, firing and initialized flags.
 */
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
	public class ReticleSpinUp : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public WeaponControlFeederRenderer feederRenderer;

		[SerializeField]
		public GameObject spinArcs;

		[SerializeField]
		public GameObject fullArc;

		public Transform _spinRotationSource;

		public bool _doSpin;

		public RectTransform _rectTransform;

		public bool _isFiring;

		public bool _isInitialized;
	}
}
