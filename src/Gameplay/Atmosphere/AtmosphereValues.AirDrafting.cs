namespace Gameplay.Atmosphere
{
    public partial struct AtmosphereValues
    {
        /// <summary>
        /// The draft of air here: the force that pressure differences push with.
        /// </summary>
        public AtmosphericForceProbe AirDrafting => AtmosphericForce;
    }
}
