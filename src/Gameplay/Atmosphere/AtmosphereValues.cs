using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// Per-room state; the FormerlySerializedAs names keep old scene data loading.
	/// </summary>
	[Serializable]
	public partial struct AtmosphereValues
	{
		[FormerlySerializedAs("pressure")] public float Pressure;
		[FormerlySerializedAs("temperature")] public float Temperature;
		[FormerlySerializedAs("oxygen")] public float Oxygen;
		public  bool  PreventRecovery;

		/// <summary>
		/// Radiation a character takes in per second here; CharacterIrradiation scales it by its intake multiplier.
		/// </summary>
		public float Irradiation;

		/// <summary>
		/// Not serialized, so the force probe is never saved with the scene.
		/// </summary>
		[NonSerialized]
		public AtmosphericForceProbe AtmosphericForce;

		/// <summary>
		/// Values of the given pressure and temperature, with the composition's oxygen.
		/// </summary>
		public AtmosphereValues(float pressure, float temperature, AtmosphereComposition composition) : this()
		{
			Pressure = pressure;
			Temperature = temperature;
			Oxygen = composition.Oxygen;
		}

		/// <summary>
		/// A copy of what a room's atmosphere holds now.
		/// </summary>
		public AtmosphereValues(RoomAtmosphere atmosphere) : this()
		{
			if (atmosphere != null)
			{
				this = atmosphere.Values;
			}
		}

		/// <summary>
		/// The gas mix: the oxygen share.
		/// </summary>
		public AtmosphereComposition Composition
		{
			get => new AtmosphereComposition(Oxygen);
			set => Oxygen = value.Oxygen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AtmosphereValues Lerp(AtmosphereValues a, AtmosphereValues b, float mu)
		{
			// PreventRecovery and AtmosphericForce are not carried over; the result has them at
			// their defaults.
			return new AtmosphereValues
			{
				Oxygen      = Mathf.Lerp(a.Oxygen, b.Oxygen, mu),
				Temperature = Mathf.Lerp(a.Temperature, b.Temperature, mu),
				Pressure    = Mathf.Lerp(a.Pressure, b.Pressure, mu),
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear()
		{
			// Resets only the force probe; gas values are untouched.
			this.AtmosphericForce = new AtmosphericForceProbe();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddAtmosphericForce(Vector3 force)
		{
			this.AtmosphericForce.PressureDeltaVelocity  += force;
		}
	}
}
