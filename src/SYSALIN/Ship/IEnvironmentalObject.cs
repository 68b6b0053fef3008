using SYSALIN.Ship.Object;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Repair;
using SYSALIN.Ship.Scanning;
using SYSALIN.Ship.Status;
using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;
using ResourceAssets;

namespace SYSALIN.Ship
{
	/// <summary>
	/// Combines the orbit, networked and base object contracts with ship context.
	/// </summary>
	public partial interface IEnvironmentalObject : SYSALIN.Game.SpaceObjects.IOrbitObject, SYSALIN.Utils.ICloneStarObject, ISelfReferencingResourceAsset, SYSALIN.Utils.IBaseObject
	{
		public SYSALIN.Space.PlayerControlledShip Ship { get; }
		/// <summary>
		/// Reports whether the object is currently in space.
		/// </summary>
		public bool IsInSpace { get; }

		/// <summary>
		/// What ship log messages say about the object, or null for objects they do not name.
		/// </summary>
		public EnvironmentalObjectLogInfo LogInfo => null;
	}
}
