namespace SYSALIN.Ship
{
	[System.Serializable]
	public class BreachState
	{
		/// <summary>
		/// The previous condition is stored next to the current one so a change between them can be
		/// detected.
		/// </summary>
		public SYSALIN.Ship.Repair.BreachCondition condition;
		public SYSALIN.Ship.Repair.BreachCondition previousCondition;
	}
}
