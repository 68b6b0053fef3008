/*
 * A breach's current and previous condition. The shared static instances are single objects, so a
 * change to their fields is seen by everyone who holds them.
 */
namespace SYSALIN.Ship
{
	[System.Serializable]
	public class BreachState
	{
		public SYSALIN.Ship.Repair.BreachCondition condition;
		/// <summary>
		/// The statics set only condition, which leaves previousCondition at Intact, the enum's
		/// zero value.
		/// </summary>
		public SYSALIN.Ship.Repair.BreachCondition previousCondition;

		/// <summary>
		/// The three states a hull breach shows; compared by reference.
		/// </summary>
		public static readonly BreachState NoBreach = new BreachState { condition = SYSALIN.Ship.Repair.BreachCondition.Intact };
		public static readonly BreachState MinorBreachActive = new BreachState { condition = SYSALIN.Ship.Repair.BreachCondition.Minor };
		public static readonly BreachState MajorBreachActive = new BreachState { condition = SYSALIN.Ship.Repair.BreachCondition.Major };
	}
}
