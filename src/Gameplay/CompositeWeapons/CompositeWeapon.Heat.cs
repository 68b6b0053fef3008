namespace Gameplay.CompositeWeapons
{
	public partial class CompositeWeapon
	{
		/// <summary>
		/// True while the heatsink of the weapon module built from this weapon cools down from
		/// overheating; false when no such heatsink is loaded.
		/// </summary>
		public bool IsOverheated()
		{
			foreach (var heatsink in UnityEngine.Object.FindObjectsOfType<HeatsinkMagazine>())
			{
				if (heatsink != null && heatsink.CompositeWeaponModule != null && ReferenceEquals(heatsink.CompositeWeaponModule.CompositeWeapon, this))
				{
					return heatsink.IsOverheatCooling;
				}
			}

			return false;
		}
	}
}
