/*
 * A cell module type for airlocks whose startup only runs the base CellModule Start.
 */
using UnityEngine;
using SYSALIN.Ship.Modules;
using SYSALIN.Objects;
using System.Runtime.CompilerServices;

namespace SYSALIN.Ship.Hull
{
	public class CarryablesAirlock : CellModule
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Start()
		{
			base.Start();
		}

	}

}
