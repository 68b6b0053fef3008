using SYSALIN.Network;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// The room's agitation events.
	/// </summary>
	public partial class Room
	{
		/// <summary>
		/// Published with the room each time something agitates it; a composite wreck counts each one
		/// toward its hardware amount.
		/// </summary>
		public readonly Channel<Room> Agitation = new Channel<Room>();
	}
}
