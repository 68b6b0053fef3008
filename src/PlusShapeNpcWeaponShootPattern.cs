/*
 * A plus-shaped shoot pattern configured by the angle and distance between shots, projectiles per
 * direction, an optional target offset, and which directions are active.
 */
using UnityEngine;
using System;
using Gameplay.Utilities;
using SYSALIN.Space;
using SYSALIN.Ship.Modules.Weapons;
using Random = UnityEngine.Random;
using Sirenix.OdinInspector;

[Serializable]
public partial class PlusShapeNpcWeaponShootPattern : CustomNpcWeaponShootPattern
{
	public float AngleBetweenShots;
	public float DistanceBetweenShots;
	public int ProjectilesPerDirection;
	[SerializeField]
	public bool overrideOffsetToTarget;
	public Vector3 OffsetToTarget;
	public bool OffsetByTargetRadius;
	public PlusShapeNpcWeaponShootPattern.Directions ActiveDirections;

	/// <summary>
	/// Flags lets ActiveDirections combine directions; for example, Up | Left is 5.
	/// </summary>
	[Flags]
	public enum Directions
	{
		Up = 1,
		Down = 2,
		Left = 4,
		Right = 8,
		/// <summary>
		/// The bitwise OR of all four directions: 1 | 2 | 4 | 8 = 15.
		/// </summary>
		All = 15
	}
}
