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
	}
}
