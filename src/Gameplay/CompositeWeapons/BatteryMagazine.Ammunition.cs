namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The kind of ammunition the battery magazine takes.
	/// </summary>
	public partial class BatteryMagazine
	{
		public AmmunitionType ammunitionType = AmmunitionType.Type1;
	}
}
