/*
 * Declares the state for a frame of four gizmo transforms (up, right, down, left) under a root
 * gizmo, with a stored Vector3 for each side. Its settings are a fire multiplier and minimum and
 * maximum frame sizes. It also holds a DOTween Sequence, a fire value, a recoil Coroutine handle
 * and per-FixedUpdate recovery movement bounds.
 */
using DG.Tweening;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
	public class WeaponControlFrame : MonoBehaviour
	{
		[SerializeField]
		public Transform rootGizmo;

		[SerializeField]
		public Transform upGizmo;

		[SerializeField]
		public Transform rightGizmo;

		[SerializeField]
		public Transform downGizmo;

		[SerializeField]
		public Transform leftGizmo;

		[SerializeField]
		public float fireMultiplier;

		[SerializeField]
		public float maxFrameSize;

		[SerializeField]
		public float minFrameSize;

		public Sequence _sequence;

		public Vector3 _upPosition;

		public Vector3 _rightPosition;

		public Vector3 _downPosition;

		public Vector3 _leftPosition;

		public float _fireValue;

		public Coroutine _fireRecoilRoutine;

		public float _minRecoilRecoveryMovementPerFixedUpdate;

		public float _maxRecoilRecoveryMovementPerFixedUpdate;
	}
}
