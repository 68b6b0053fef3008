/*
 * A shoot sequence configured by an interval and a shot count, with per-instance counters for
 * shots made and time passed.
 */
using System;
using UnityEngine;
using Gameplay.NPC.AI;
using SYSALIN.Space;
using Sirenix.OdinInspector;

[Serializable]
public partial class FixedIntervalNpcWeaponShootSequence : CustomNpcWeaponShootSequence
{
	public float Interval;
	public int Shots;
	public int shotsMade;
	public float timePassed;

	public override void OnSequenceStarted() { }

	public override void Tick(float deltaTime) { }
}
