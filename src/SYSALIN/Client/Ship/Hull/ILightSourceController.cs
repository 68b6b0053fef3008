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
    }
}
