using ResourceAssets;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public enum ERoomUpdateType
	{
		/// <summary>
		/// Sets whether rooms update once or every frame.
		/// </summary>
		Once,
		EveryFrame,

		/// <summary>
		/// The point takes the room closest to it.
		/// </summary>
		Closest,

		/// <summary>
		/// The point keeps the room that a method last gave it.
		/// </summary>
		Method
	}

	/// <summary>
	/// Subclasses must implement initialize, shutdown and update for a room collection.
	/// </summary>
	public abstract class RoomCollectionMonoBehaviour : MonoBehaviour
	{
		public abstract void RoomsInitialize(RoomCollection roomCollection);
		public abstract void RoomsShutdown(RoomCollection roomCollection);
		public abstract void RoomsUpdate(RoomCollection roomCollection);
	}
}
