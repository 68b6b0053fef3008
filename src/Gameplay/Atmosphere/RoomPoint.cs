/*
 * Finds the room a point stands in and reads that room's atmosphere. How the room is found depends
 * on updateType: Closest asks ClosestRoom, Method returns _cachedRoom as last assigned, and any
 * other value finds none.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Atmosphere
{
	public partial class RoomPoint : MonoBehaviour
	{
		public ERoomUpdateType updateType;
		public float radius;
		public Room _cachedRoom;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.white;
			// Shows the search radius in the scene view while the object is selected.
			Gizmos.DrawWireSphere(this.transform.position, this.radius);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetRoom(out Room room, Vector3? overridePosition = null)
		{
			switch (this.updateType)
			{
				case ERoomUpdateType.Closest:
				{
					room = this.ClosestRoom();
					return room is not null;
				}

				case ERoomUpdateType.Method:
				{
					room = this._cachedRoom;
					return room is not null;
				}

				default: room = null; return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetAtmosphereValues(out AtmosphereValues atmosphereValues)
		{
			// The room's values as its collection's atmosphere holds them.
			Atmosphere atmosphere = null;
			if (this.TryGetRoom(out Room room) && room.RoomCollection != null)
			{
				atmosphere = room.RoomCollection.FindRoomCollectionMonoBehaviour<Atmosphere>();
			}
			// False when no room is found, the room has no collection, or that collection has no
			// Atmosphere system.
			if (atmosphere == null)
			{
				atmosphereValues = default;
				return false;
			}
			// A room the atmosphere has no entry for gets a zeroed one here.
			atmosphereValues = atmosphere.GetAtmosphereValues(room);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TrySetAtmosphereValues(AtmosphereValues atmosphereValues)
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Room ClosestRoom()
		{
			return default(Room);
		}
	}
}
