using System.Collections.Generic;

namespace SYSALIN.Client.Ship.Hull
{
    public partial class LightSourceController
    {
        private LocationLightState _sharedLocationState;

        /// <summary>
        /// The light sources registered with this controller.
        /// </summary>
        public readonly List<PoweredLightSource> registeredLightSources = new List<PoweredLightSource>();

        /// <summary>
        /// The state shared by all rooms of the ship; made on first use, for no particular room.
        /// </summary>
        public LocationLightState LocationState => _sharedLocationState ??= new LocationLightState(null);

        public void RegisterLightSource(PoweredLightSource lightSource)
        {
            if (lightSource == null || registeredLightSources.Contains(lightSource))
            {
                return;
            }

            registeredLightSources.Add(lightSource);
            Register(lightSource._room, lightSource);
        }
    }
}
