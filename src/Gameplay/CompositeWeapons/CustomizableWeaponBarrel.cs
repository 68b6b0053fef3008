namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A barrel players can fit to their weapon, known to the item database by its id.
    /// </summary>
    public class CustomizableWeaponBarrel : WeaponBarrelBase
    {
        public string ItemId;
    }
}
