namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
    /// <summary>
    /// A player-operated launcher with two modes: rockets, and torpedoes while its secondary
    /// action is held.
    /// </summary>
    public class PlayerRocketLauncher : Turret
    {
        /// <summary>
        /// True while the launcher fires rockets; false while it is switched to torpedoes.
        /// </summary>
        public bool IsRocketLauncherActive { get; private set; } = true;

        /// <summary>
        /// Switches to torpedoes while toggled on, back to rockets when toggled off.
        /// </summary>
        public void Toggle(bool toggled)
        {
            IsRocketLauncherActive = !toggled;
        }
    }
}
