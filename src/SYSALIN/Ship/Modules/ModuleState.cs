/*
 * A module's state: off, booting, or on.
 */
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
	public enum ModuleState
	{
		Off,
		Boot,
		On
	}
}
