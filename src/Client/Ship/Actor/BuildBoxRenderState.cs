/*
 * How a build box renders: static or animated, or a construction stage.
 */
using UnityEngine;
using SYSALIN.Ship.Hull;

namespace Client.Ship.Actor
{
	public enum BuildBoxRenderState
	{
		UseStatic,
		UseAnimated,
		Normal,
		Constructing,
		Deconstructing,
		ModuleBuilt,
		ModuleRemoved
	}
}
