using System;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Space.SpaceObjects
{
	/// <summary>
	/// Central ship systems that can be named by state.
	/// </summary>
	public enum CentralSystemState
	{
		WindowsBlastShield,
		ShipLighting
	}

	/// <summary>
	/// Spacecraft contract for motion, stealth and hostility tracking.
	/// </summary>
	public partial interface ISpaceCraft : SYSALIN.Game.SpaceObjects.IOrbitObject, SYSALIN.Utils.ICloneStarObject, ISelfReferencingResourceAsset, SYSALIN.Utils.IBaseObject
	{
		Vector3 AngularVelocity { get; set; }
		/// <summary>
		/// A settable delegate, not an event, so assigning it replaces any earlier handler.
		/// </summary>
		Action OnHostilityChanged { get; set; }
		/// <summary>
		/// Read-only; change it through AddHostile and RemoveHostile.
		/// </summary>
		ReadOnlyList<OrbitObject> Hostiles { get; }
		bool IsStealth { get; set; }
		float MaximumSpeed { get; set; }
		SYSALIN.Ship.Modules.NpcVoidJumpPhase Phase { get; }
		Vector3 Velocity { get; set; }
		bool CanTriggerCombatFeedback { get; }
		void SetAggressiveTowards(OrbitObject target);
		bool IsHostile(OrbitObject target);
		void AddHostile(OrbitObject hostile);
		void RemoveHostile(OrbitObject hostile);
		OrbitLogic OrbitLogic { get; }
		/// <summary>
		/// The side the craft is on.
		/// </summary>
		SYSALIN.Game.SpaceObjects.AlignmentGroup Owner { get; }
		/// <summary>
		/// The key the craft is filed under across the network.
		/// </summary>
		int Key { get; }
		/// <summary>
		/// How far the craft's signature reaches.
		/// </summary>
		float Signature { get; }
	}
}
