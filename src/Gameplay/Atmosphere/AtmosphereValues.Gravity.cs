namespace Gameplay.Atmosphere
{
    public partial struct AtmosphereValues
    {
        /// <summary>
        /// The pull of gravity, in m/s².
        /// </summary>
        public float Gravity;
    }
}
