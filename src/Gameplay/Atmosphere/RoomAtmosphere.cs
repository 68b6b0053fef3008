using UnityEngine;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// The atmosphere at a room point, as something to read and change in place: pressure (Pa),
	/// temperature (K) and gas mix.
	/// </summary>
	public class RoomAtmosphere
	{
		public AtmosphereValues Values;

		public RoomAtmosphere(AtmosphereValues values)
		{
			Values = values;
		}

		public float pressure
		{
			get => Values.Pressure;
			set => Values.Pressure = value;
		}

		public float temperature
		{
			get => Values.Temperature;
			set => Values.Temperature = value;
		}

		public AtmosphereComposition composition
		{
			get => Values.Composition;
			set => Values.Composition = value;
		}

		/// <summary>
		/// Moves heat between this atmosphere and the other at the given rate (kelvin per second)
		/// for the time step, never past the point where both are equally warm.
		/// </summary>
		public void TransferTemperature(RoomAtmosphere other, float rate, float deltaTime)
		{
			if (other == null || other == this)
			{
				return;
			}

			float difference = temperature - other.temperature;
			float step = Mathf.Min(Mathf.Abs(difference) * 0.5f, Mathf.Abs(rate) * deltaTime) * Mathf.Sign(difference);
			temperature -= step;
			other.temperature += step;
		}
	}
}
