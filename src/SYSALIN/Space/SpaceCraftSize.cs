/*
 * Spacecraft size classes, plus mines, turrets, bosses and special craft.
 */
using UnityEngine;
using SYSALIN.Ship.Repair;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Space
{
	public enum SpaceCraftSize
	{
		Small,
		Medium,
		Large,
		Mine,
		Turret,
		Boss,
		Special
	}
}
