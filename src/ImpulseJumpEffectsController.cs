/*
 * Holds the effects for an impulse jump. Charge and arrival effects are referenced directly, while
 * departure and pre-arrival effects have prefabs plus fields for their instances. It also holds
 * the jumping object and a callback for jump state changes.
 */
using UnityEngine;
using SYSALIN.Space;
using System;
using FMODUnity;

public class ImpulseJumpEffectsController : MonoBehaviour
{
	[SerializeField]
	public VFX.ImpulseChargeEffect chargeFx;
	[SerializeField]
	public VFX.ImpulseArrivalEffect arrivalFx;
	[SerializeField]
	public VFX.ImpulsePreArrivalEffect preArrivalFxPrefab;
	[SerializeField]
	public VFX.ImpulseDepartureEffect departureFxPrefab;
	public OrbitObject jumper;
	public Action<Gameplay.NPC.AI.VoidJumpInstanceData> JumperStateChanged;
	public VFX.ImpulseDepartureEffect departureFx;
	public VFX.ImpulsePreArrivalEffect preArrivalEffect;

	public virtual void Awake()
	{
	}

	public virtual void OnDestroy()
	{
	}
}
