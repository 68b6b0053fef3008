/*
 * Maps a room's atmosphere to a debug gizmo color for the chosen view by blending between the
 * public static colors, which can be reassigned at run time.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public static class AtmosphereUtility
	{
		public static Color OXYGEN_LO    = Color.red;
		public static Color OXYGEN_HI    = Color.green;
		public static Color TEMPERATURE_LO     = Color.red;
		public static Color TEMPERATURE_MI     = Color.green;
		public static Color TEMPERATURE_HI     = Color.red;
		public static Color PRESSURE_LO    = Color.red;
		public static Color PRESSURE_HI    = Color.green;
		public static float TEMPERATURE_GOOD  = 0.4f;
		public static float TEMPERATURE_HIGH = 0.5f;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Color GetDebugColor(AtmosphereValues values, AtmosphereType type)
		{
			// Color.Lerp clamps its factor to 0–1, so oxygen and pressure are read as 0–1 shares,
			// and any higher value shows the HI color. An AtmosphereType with no arm throws, since
			// the switch has no default arm. For temperature, a value above 0.6 blends MI to LO by
			// the temperature, so 0.7 gives mostly LO; above 0.5 it blends LO to MI; otherwise HI
			// to MI.
			return type switch
			{
				AtmosphereType.Oxygen => Color.Lerp(AtmosphereUtility.OXYGEN_LO, AtmosphereUtility.OXYGEN_HI, values.Oxygen),
				AtmosphereType.Pressure => Color.Lerp(AtmosphereUtility.PRESSURE_LO, AtmosphereUtility.PRESSURE_HI, values.Pressure),
				AtmosphereType.Temperature => Color.Lerp(
					values.Temperature > 1f - AtmosphereUtility.TEMPERATURE_GOOD
						? AtmosphereUtility.TEMPERATURE_MI
						: values.Temperature > 1f - AtmosphereUtility.TEMPERATURE_HIGH
							? AtmosphereUtility.TEMPERATURE_LO
							: AtmosphereUtility.TEMPERATURE_HI, values.Temperature > 1f - AtmosphereUtility.TEMPERATURE_GOOD ? AtmosphereUtility.TEMPERATURE_LO : AtmosphereUtility.TEMPERATURE_MI, values.Temperature),
			};
		}
	}
}
