/*
 * The byte-sized breach severity, from Intact (0) through Minor to Major (2).
 */
using SYSALIN.Ship.Modules;
using Gameplay.Atmosphere;
using UnityEngine;

namespace SYSALIN.Ship.Repair
{
	[System.Serializable]
	public enum BreachCondition : byte
	{
		Intact = 0,
		Minor = 1,
		Major = 2
	}
}
