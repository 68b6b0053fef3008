using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// What the weapon aims at while it is in use: the locked target, the aim-assist target and
	/// the point the assist steers shots to.
	/// </summary>
	public partial class CompositeWeapon
	{
		[NonSerialized]
		public SpaceCraft Target;

		[NonSerialized]
		public SpaceCraft TargetAimAssist;

		[NonSerialized]
		public Vector3 AimAssistLocation;

		[NonSerialized]
		public bool HasAimAssistLocation;

		/// <summary>
		/// Raised when the aim-assist point changes, with the point and the locked and assisted
		/// targets, so that the weapon's other copies follow.
		/// </summary>
		public Action<Vector3, SpaceCraft, SpaceCraft> OnAimAssistTarget;

		/// <summary>
		/// The loaded weapon asset that holds this weapon data; null when none does.
		/// </summary>
		public CompositeWeaponData GetCompositeWeaponData()
		{
			foreach (var asset in Resources.FindObjectsOfTypeAll<CompositeWeaponData>())
			{
				if (asset != null && ReferenceEquals(asset.Data, this))
					return asset;
			}

			return null;
		}

		/// <summary>
		/// Takes the aim-assist point and the target it belongs to; a null target keeps the one
		/// held.
		/// </summary>
		public void AimAssistTargetRpc(Vector3 location, SpaceCraft target, SpaceCraft assistTarget)
		{
			AimAssistLocation = location;
			HasAimAssistLocation = true;
			if (target != null)
				Target = target;
			if (assistTarget != null)
				TargetAimAssist = assistTarget;
			OnAimAssistTarget?.Invoke(location, target, assistTarget);
		}
	}
}
