using SYSALIN.Client.Ship.Hull;
using Gameplay.Atmosphere;

namespace SYSALIN.Client.Ship.Hull
{
    /// <summary>
    /// Receivers register for each room so that events reach only that room's lights.
    /// </summary>
    public interface ILightSourceController
    {
        void Register(Room room, ILightSourceReceiver receiver);
        /// <summary>
        /// Unregister with the same room used to register.
        /// </summary>
        void Unregister(Room room, ILightSourceReceiver poweredLightSource);

        /// <summary>
        /// The light state shared by the controller's rooms (alarm cycle, flash reasons).
        /// </summary>
        LocationLightState LocationState { get; }

        /// <summary>
        /// Registers the light source for the room it stands in.
        /// </summary>
        void RegisterLightSource(PoweredLightSource lightSource);
    }
}
