/*
 * Holds a controller reference, spread and max-spread reticle RectTransforms, a minimum size value
 * and a CompositeWeaponModule field.
 */
using UnityEngine;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
	public class ReticleSpreadGizmo : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[SerializeField]
		public RectTransform _spreadReticle;

		[SerializeField]
		public RectTransform _maxSpreadReticle;

		public float _minSize;

		public CompositeWeaponModule weapon;
	}
}
