using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Ship.Repair
{
	[CreateAssetMenu(fileName = "HullDamageConfig", menuName = "ScriptableObjects/Hull Damage Config")]
	public class HullDamageConfig : ScriptableObject
	{
		public float damagePercentageCausingBreach;
		/// <summary>
		/// Defaults apply only to newly created assets; existing assets keep their stored values.
		/// </summary>
		public int numberOfMinorBreachesPriorToMajor = 3;

		/// <summary>
		/// Percentages, so 15 means fifteen percent.
		/// </summary>
		public float damagePercentageRestoredFromMinorBreach = 15;

		public float damagePercentageRestoredFromMajorBreach = 55;

		/// <summary>
		/// How many replicator repairs close a minor and a major breach.
		/// </summary>
		public int minorRepairRequiredReplicatorTasks = 1;
		public int majorRepairRequiredReplicatorTasks = 3;

		/// <summary>
		/// Fractions of the ship's hit points: how much of them can be repaired at the start and at
		/// most, and how much a breach takes.
		/// </summary>
		public float initialMaxRepairableHpFraction;
		public float maxRepairableHpFraction;
		public float breachDamageFraction;

		/// <summary>
		/// Damage that may pile up before it can no longer be repaired.
		/// </summary>
		public float repairableDamageRemainder;

		/// <summary>
		/// Random thresholds, from 0 to 1: above the first, damage opens a breach; above the second,
		/// the breach is a major one.
		/// </summary>
		public float damageToBreachFraction;
		public float majorToMinorRatio;

		/// <summary>
		/// The kind of damage a breach deals, and whether repairing a major breach restores hit
		/// points.
		/// </summary>
		public DamageType damageType;
		public bool repairDamageOnMajorBreach;
	}
}
