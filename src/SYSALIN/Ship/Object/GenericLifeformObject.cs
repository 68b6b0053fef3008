using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using Gameplay.Atmosphere;
using Gameplay.Utilities;
using SYSALIN.Game;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
	public partial interface ILifeform
	{
		/// <summary>
		/// Parameters are settable through the interface, so any holder can change them.
		/// </summary>
		ILifeformParameters Parameters { get; }
		LifeState State { get; }

		/// <summary>
		/// Whether this lifeform is the local player's own character.
		/// </summary>
		bool IsLocalPlayerAssigned =>
			SYSALIN.Game.Player.LocalPlayer.Instance is { } local && ReferenceEquals(this, local);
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

		/// <summary>
		/// The scan radius and vulnerabilities a player's parameters carry; other lifeforms have none.
		/// </summary>
		ModifiableFloat PassiveScanRadius => null;
		ModifiableFloat AsphyxiationVulnerability => null;
		ModifiableFloat KineticVulnerability => null;
		ModifiableFloat ElectricVulnerability => null;
		ModifiableFloat EnergyVulnerability => null;
		ModifiableFloat FireVulnerability => null;
		ModifiableFloat FreezingVulnerability => null;
		ModifiableFloat PhysicalVulnerability => null;
		ModifiableFloat RadiationVulnerability => null;
		ModifiableFloat VoidVulnerability => null;
		ModifiableFloat Vulnerability => null;

		/// <summary>
		/// Tell the parameters that their lifeform died.
		/// </summary>
		void NotifyDeath(DeathCause cause)
		{
		}
	}
}
