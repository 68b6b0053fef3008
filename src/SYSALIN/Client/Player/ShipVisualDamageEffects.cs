namespace SYSALIN.Client.Player
{
    /// <summary>
    /// A player's ship visual effects state: how far the boost effect has grown.
    /// </summary>
    public class ShipVisualDamageEffects
    {
        /// <summary>
        /// The boost effect's scale, 0 when the ship is not boosting.
        /// </summary>
        public float shipBoostScaler;
    }
}
