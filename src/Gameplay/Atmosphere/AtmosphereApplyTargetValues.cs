/*
 * Each frame eases the oxygen, temperature and pressure of the room an AtmospherePoint resolves to
 * toward the fixed targets in values, then writes the result back through the same point. Failures
 * while reading or writing are caught and logged with this object's name.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public class AtmosphereApplyTargetValues : MonoBehaviour
	{
		public AtmospherePoint          atmospherePoint;
		[Range(0f, 100f)]
		public float percentPerSecond;
		public AtmosphereValues values;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Update()
		{
			try
			{
				// The values are a struct copy, so only the final write changes the room, and the
				// other fields go back unchanged. Example: percentPerSecond 50 and a 0.02 s frame
				// give 0.01, so pressure 0 aiming at 101325 becomes 1013.25.
				if (this.atmospherePoint.TryGetAtmosphereValues(out AtmosphereValues atmosphereValues))
				{
					// The factor is percentPerSecond divided by 100 times frame time;
					// Mathf.Lerp clamps it to 1.
					atmosphereValues.Oxygen      = Mathf.Lerp(atmosphereValues.Oxygen,      this.values.Oxygen,      this.percentPerSecond / 100f * GameplayUtilities.DeltaTime());
					atmosphereValues.Temperature = Mathf.Lerp(atmosphereValues.Temperature, this.values.Temperature, this.percentPerSecond / 100f * GameplayUtilities.DeltaTime());
					atmosphereValues.Pressure    = Mathf.Lerp(atmosphereValues.Pressure,    this.values.Pressure,    this.percentPerSecond / 100f * GameplayUtilities.DeltaTime());
					this.atmospherePoint.SetAtmosphereValues(atmosphereValues);
				}
			}
			catch (Exception e)
			{
				Debug.LogError($"{this.name} has an atmospherePoint that can't provide atmosphere values.");
				Debug.LogException(e);
			}
		}
	}
}
