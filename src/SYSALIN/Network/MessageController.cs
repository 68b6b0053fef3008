using Gameplay.CompositeWeapons;

namespace SYSALIN
{
    /// <summary>
    /// Hub of local player messages: a player taking or leaving control of a weapon.
    /// </summary>
    public static class MessageController
    {
        public static readonly HubEvent<CompositeWeaponModule, bool> WeaponControlToggle = new HubEvent<CompositeWeaponModule, bool>();
    }
}
