namespace SYSALIN.Client.Player
{
    /// <summary>
    /// What a player's ship effects read from its controller: the camera manager, the ship's
    /// visual damage effects, the thrust values per direction and whether the player steers.
    /// </summary>
    public partial class PlayerController
    {
        /// <summary>
        /// The camera manager of this player's ship view; null until one is set.
        /// </summary>
        public CameraManager CameraManager;

        /// <summary>
        /// The ship's visual damage effects, holding the boost scaler the thrusters follow.
        /// </summary>
        public ShipVisualDamageEffects VisualDamageEffects = new ShipVisualDamageEffects();

        /// <summary>
        /// The thrust per direction, by input and by speed, that the thruster effects show.
        /// </summary>
        public ShipThrustValues ThrustValues = new ShipThrustValues();

        /// <summary>
        /// True while this player steers the ship.
        /// </summary>
        public bool IsSteeringShip;
    }
}
