using Gameplay.Ship.VoidJump;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// The ship system that a room's ship jumps with.
	/// </summary>
	public partial class Room
	{
		/// <summary>
		/// The void jump system above the room, or else on the platform its collection belongs to;
		/// null when there is none.
		/// </summary>
		public VoidJumpSystem GetVoidJumpSystem()
		{
			VoidJumpSystem system = this.GetComponentInParent<VoidJumpSystem>();
			if (system == null && this.RoomCollection != null && this.RoomCollection.ConnectedSpacePlatform != null)
			{
				system = this.RoomCollection.ConnectedSpacePlatform.GetComponentInChildren<VoidJumpSystem>();
			}
			return system;
		}
	}
}
