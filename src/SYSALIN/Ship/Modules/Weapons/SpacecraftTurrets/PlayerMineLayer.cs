namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
    /// <summary>
    /// A player-operated mine layer: it lays mines while its secondary action is held.
    /// </summary>
    public class PlayerMineLayer : Turret
    {
        /// <summary>
        /// Whether the layer is laying mines.
        /// </summary>
        public bool IsLaying { get; private set; }

        /// <summary>
        /// Starts laying mines when toggled on, stops when toggled off.
        /// </summary>
        public void Toggle(bool toggled)
        {
            IsLaying = toggled;
        }
    }
}
