namespace Gameplay.Atmosphere
{
    public partial struct AtmosphereValues
    {
        /// <summary>
        /// The temperature with nothing running, in degrees.
        /// </summary>
        public float BaseTemperature;

        /// <summary>
        /// The temperature that the current rate of power brings, in degrees.
        /// </summary>
        public float RateTemperature;

        /// <summary>
        /// The power the system runs best at.
        /// </summary>
        public float OptimalPower;

        /// <summary>
        /// The rise above BaseTemperature that running at the given power brings, at
        /// degreesPerPower degrees per unit of power.
        /// </summary>
        public float TemperatureToPower(float power, float degreesPerPower)
        {
            return power * degreesPerPower;
        }
    }
}
