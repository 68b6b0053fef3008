using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using Gameplay.Atmosphere;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
	public interface ILifeform
	{
		/// <summary>
		/// Parameters are settable through the interface, so any holder can change them.
		/// </summary>
		ILifeformParameters Parameters { get; }
		LifeState State { get; }
	}

	public interface ILifeformParameters
	{
		float DeathToCold { get; set; }
		float DeathToHeat { get; set; }
		float Health { get; set; }
		float Irradiation { get; set; }
		float IrradiationAbsorption { get; set; }
		float OxygenDeposit { get; set; }
		float OxygenMaxDeposit { get; set; }
	}
}
