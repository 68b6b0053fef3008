/*
 * Holds the line renderer, fire sound and width-decay settings for a delayed ray projectile's
 * visuals, plus runtime state: a fired flag, a timer and a detach-and-destroy flag.
 */
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using FMODUnity;
using ResourceAssets;
using Sirenix.OdinInspector;
using UnityEngine;

public class NpcDelayedRayProjectileEffect : MonoBehaviour
{
	[SerializeField]
	public DelayedRayProjectile projectile;
	[SerializeField]
	public StudioEventEmitter fireSound;
	[SerializeField]
	public LineRenderer lineRenderer;
	[SerializeField]
	public float lineWidthStartOfDecay;
	[SerializeField]
	public float lineWidthEndOfDecay;
	[SerializeField]
	public AnimationCurve decayWidthCurve;
	public bool _hasFired;
	public float _timer;
	public bool _detachAndDestroy;
}
