using System;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// The atmosphere held at the point.
	/// </summary>
	public partial class RoomPoint
	{
		[NonSerialized] private RoomAtmosphere _atmosphere;

		/// <summary>
		/// The point's atmosphere, taken from its room the first time it is asked for.
		/// </summary>
		public RoomAtmosphere Atmosphere
		{
			get
			{
				if (_atmosphere == null)
				{
					TryGetAtmosphereValues(out AtmosphereValues values);
					_atmosphere = new RoomAtmosphere(values);
				}
				return _atmosphere;
			}
		}
	}
}
