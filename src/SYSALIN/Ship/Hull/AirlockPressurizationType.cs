using UnityEngine;

namespace SYSALIN.Ship.Hull
{
	public enum AirlockPressurizationType
	{
		Pressurize,
		Depressurize,
		/// <summary>
		/// The atmosphere the airlock is brought to: none, the ship's, a medical level, or the
		/// outside's.
		/// </summary>
		None,
		ShipAtmosphere,
		MedicalLevel,
		ExteriorAtmosphere
	}
}
