using System;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Space.SpaceObjects
{
	public partial interface ISpaceCraft
	{
		/// <summary>
		/// Raised with the craft and the module when a module is built onto the craft, and when one
		/// is taken off.
		/// </summary>
		event Action<ISpaceCraft, CellModule> ModuleAddEvents;
		event Action<ISpaceCraft, CellModule> ModuleRemoveEvents;

		/// <summary>
		/// Raised with a module of the craft when its deconstruction starts or stops (false), or
		/// its construction (true).
		/// </summary>
		event Action<CellModule, bool> ModuleDeconstructingEvents;
	}
}
