namespace Gameplay.Atmosphere
{
    public partial struct AtmosphericForceProbe
    {
        /// <summary>
        /// How hard the air pushes: the length of the velocity it gives.
        /// </summary>
        public float force => PressureDeltaVelocity.magnitude;
    }
}
