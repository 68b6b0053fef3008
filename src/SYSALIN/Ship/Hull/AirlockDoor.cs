/*
 * Sets an airlock door's starting open state from its portal: open when the portal's Opening is
 * above zero, written through SetOpen so DoorStateChanged is not raised.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using Gameplay.Atmosphere;

namespace SYSALIN.Ship.Hull
{
	public partial class AirlockDoor : AbstractDoor
	{
		public AirlockDoorType airlockDoorType;
		public bool _isSafe;

		/// <summary>
		/// Replaces the base Start without calling it, so no portal search runs; Portal must
		/// already be assigned or the door's state is left unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Start()
		{
			CheckIfAirlockIsOpen(Portal);
		}

		public bool IsSafe
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => _isSafe;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => _isSafe = value;
		}

		public override bool IsOpen
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => base.IsOpen;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set => base.IsOpen = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckIfAirlockIsOpen(RoomPortal roomPortal)
		{
			// The door starts as open as its portal is; without a portal it keeps its state.
			if (roomPortal != null)
				SetOpen(roomPortal.Opening > 0f);
		}
	}
}
