/*
 * Unity component that keeps a player's lifeform values in public fields and exposes each one
 * through its ILifeformParameters property, so inspector edits and interface writes act on the
 * same storage. Health starts at 100 and the other floats at 0. The passive scan radius starts at
 * 0 and every vulnerability at 1.
 */
using Gameplay.Utilities;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A player's survival parameters on its object: the lifeform values, the passive scan radius
    /// and the vulnerabilities the player copies at start, and the cause of its last death.
    /// </summary>
    public class PlayerParameters : MonoBehaviour, ILifeformParameters
    {
        public float deathToCold;
        public float deathToHeat;
        public float health = 100f;
        public float irradiation;
        public float irradiationAbsorption;
        public float oxygenDeposit;
        public float oxygenMaxDeposit;

        public ModifiableFloat passiveScanRadius = new ModifiableFloat(0f);
        public ModifiableFloat asphyxiationVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat kineticVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat electricVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat energyVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat fireVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat freezingVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat physicalVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat radiationVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat voidVulnerability = new ModifiableFloat(1f);
        public ModifiableFloat vulnerability = new ModifiableFloat(1f);

        /// <summary>
        /// The cause of the last death notified, null while the player has not died.
        /// </summary>
        public DeathCause? LastDeathCause;

        /// <summary>
        /// Plain pass-throughs with no clamping or events: setting Health to -20 stores -20, and
        /// OxygenDeposit may exceed OxygenMaxDeposit, so any range rules rest with callers.
        /// </summary>
        public float DeathToCold { get => deathToCold; set => deathToCold = value; }
        public float DeathToHeat { get => deathToHeat; set => deathToHeat = value; }
        public float Health { get => health; set => health = value; }
        public float Irradiation { get => irradiation; set => irradiation = value; }
        public float IrradiationAbsorption { get => irradiationAbsorption; set => irradiationAbsorption = value; }
        public float OxygenDeposit { get => oxygenDeposit; set => oxygenDeposit = value; }
        public float OxygenMaxDeposit { get => oxygenMaxDeposit; set => oxygenMaxDeposit = value; }

        /// <summary>
        /// Read-only, so callers can't swap the ModifiableFloat behind a vulnerability through the
        /// interface; they can only use the one the component holds.
        /// </summary>
        public ModifiableFloat PassiveScanRadius => passiveScanRadius;
        public ModifiableFloat AsphyxiationVulnerability => asphyxiationVulnerability;
        public ModifiableFloat KineticVulnerability => kineticVulnerability;
        public ModifiableFloat ElectricVulnerability => electricVulnerability;
        public ModifiableFloat EnergyVulnerability => energyVulnerability;
        public ModifiableFloat FireVulnerability => fireVulnerability;
        public ModifiableFloat FreezingVulnerability => freezingVulnerability;
        public ModifiableFloat PhysicalVulnerability => physicalVulnerability;
        public ModifiableFloat RadiationVulnerability => radiationVulnerability;
        public ModifiableFloat VoidVulnerability => voidVulnerability;
        public ModifiableFloat Vulnerability => vulnerability;

        public void NotifyDeath(DeathCause cause)
        {
            // Each call overwrites the previous cause, so only the latest death is kept, and
            // nothing in this class clears it back to null.
            LastDeathCause = cause;
        }
    }
}
