/*
 * An abstract NPC weapon firing sequence at a target, which subclasses drive through a start call,
 * Tick with elapsed time, and IsDone.
 */
using System;
using SYSALIN.Space;
using Gameplay.NPC;
using UnityEngine;

[Serializable]
public abstract class CustomNpcWeaponShootSequence
{
	public OrbitObject Target;
	public NpcWeapon NpcWeapon;

	public abstract void OnSequenceStarted();

	public abstract void Tick(float deltaTime);

	public abstract bool IsDone();
}
