namespace Gameplay.Atmosphere
{
    public partial class Atmosphere
    {
        /// <summary>
        /// The lowest pressure (Pa) a room is safe at; at or below it the room counts as breached:
        /// half an atmosphere.
        /// </summary>
        public const float SAFE_PRESSURE_THRESHOLD = MAX_PRESSURE / 2f;
    }
}
