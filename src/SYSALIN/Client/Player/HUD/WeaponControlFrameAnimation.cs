/*
 * References three WeaponControlFrame instances (near, mid and far), a debug target Transform and
 * a distance multiplier. Its runtime fields hold an active flag, a fire interval, the last weapon
 * module and a screen-centre Vector2.
 */
using UnityEngine;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
	public class WeaponControlFrameAnimation : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[Header("Properties")]
		[SerializeField]
		public Transform debugTarget;

		[SerializeField]
		public WeaponControlFrame nearFrames;

		[SerializeField]
		public WeaponControlFrame midFrames;

		[SerializeField]
		public WeaponControlFrame farFrames;

		[SerializeField]
		public float distanceMultiplier;

		public bool _isActive;

		public float _fireInterval;

		public CompositeWeaponModule _lastWeaponModule;

		public Vector2 _centerScreen;
	}
}
