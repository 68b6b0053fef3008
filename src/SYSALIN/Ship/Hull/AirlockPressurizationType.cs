using UnityEngine;

namespace SYSALIN.Ship.Hull
{
	public enum AirlockPressurizationType
	{
		Pressurize,
		Depressurize
	}
}
