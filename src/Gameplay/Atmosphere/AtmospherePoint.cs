/*
 * Reads and writes one room's atmosphere values: the RoomPoint picks the room, and
 * _cachedAtmosphere, which must be assigned, holds the values.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public partial class AtmospherePoint : MonoBehaviour
	{
		public RoomPoint roomPoint;
		public Atmosphere _cachedAtmosphere;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetAtmosphereValues(out AtmosphereValues atmosphereValues)
		{
			if (this.roomPoint.TryGetRoom(out Room room))
			{
				// GetAtmosphereValues adds a zeroed entry for a room it has not seen yet.
				atmosphereValues = this._cachedAtmosphere.GetAtmosphereValues(room);
				return true;
			}

			atmosphereValues = default;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAtmosphereValues(AtmosphereValues atmosphereValues)
		{
			// With no room found, the write is dropped without notice.
			if (this.roomPoint.TryGetRoom(out Room room))
			{
				this._cachedAtmosphere.SetAtmosphereValues(room, atmosphereValues);
			}
		}
	}
}
