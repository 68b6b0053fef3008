/*
 * Holds four edge transforms, a stored Vector3 for each edge, a CanvasGroup and a DOTween Sequence
 * field. Inspector values give a duration, a normal offset, separate zoom offsets for the up/down
 * and right/left edge pairs, and default and zoom alpha values.
 */
using DG.Tweening;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
	public class WeaponControlScreenBorder : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[Header("Properties")]
		[SerializeField]
		public Transform upEdge;

		[SerializeField]
		public Transform rightEdge;

		[SerializeField]
		public Transform downEdge;

		[SerializeField]
		public Transform leftEdge;

		[SerializeField]
		public CanvasGroup canvasGroup;

		[SerializeField]
		public float duration;

		[SerializeField]
		public float normalOffset;

		[SerializeField]
		public float zoomOffsetUpDown;

		[SerializeField]
		public float zoomOffsetRightLeft;

		[SerializeField]
		public float defaultAlpha;

		[SerializeField]
		public float zoomAlpha;

		public Sequence _sequence;

		public Vector3 _upPosition;

		public Vector3 _rightPosition;

		public Vector3 _downPosition;

		public Vector3 _leftPosition;
	}
}
