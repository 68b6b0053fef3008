using System;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// The mix of gases in an atmosphere: its oxygen share.
	/// </summary>
	[Serializable]
	public struct AtmosphereComposition
	{
		public float Oxygen;

		public AtmosphereComposition(float oxygen)
		{
			Oxygen = oxygen;
		}

		/// <summary>
		/// A mix without oxygen, as in open space.
		/// </summary>
		public static AtmosphereComposition ZeroTwo => new AtmosphereComposition(0f);

		/// <summary>
		/// The mix a share t of the way from one mix to the aimed one (t clamped to 0..1).
		/// </summary>
		public static AtmosphereComposition LerpToAimTarget(AtmosphereComposition from, AtmosphereComposition aim, float t)
		{
			return new AtmosphereComposition(Mathf.Lerp(from.Oxygen, aim.Oxygen, t));
		}
	}
}
