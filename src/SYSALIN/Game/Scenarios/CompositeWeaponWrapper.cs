using Gameplay.CompositeWeapons;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// A spawned composite weapon, as it is handed to what carries it.
    /// </summary>
    public class CompositeWeaponWrapper
    {
        public readonly CompositeWeaponData Data;

        public CompositeWeaponWrapper(CompositeWeaponData data)
        {
            Data = data;
        }
    }
}
