using System.Collections.Generic;
using SYSALIN.Ship.Modules;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// The room as life support serves it: its oxygen, pressure and temperature (the room's own
    /// atmosphere values), its kind, whether it is connected and burning, and the rooms beside it.
    /// </summary>
    public partial class Room
    {
        /// <summary>
        /// The kind of room: normal, open to space for spacewalks, or irradiated.
        /// </summary>
        public SpaceRoomType _spaceRoomType = SpaceRoomType.Normal;

        /// <summary>
        /// Whether life support feeds this room.
        /// </summary>
        public bool ConnectToLifeSupport = true;

        /// <summary>
        /// Whether a fire burns in the room; life support adds no oxygen to a burning room.
        /// </summary>
        public bool OnFire;

        /// <summary>
        /// The room's oxygen; each setting is told on the model bus.
        /// </summary>
        public float _oxygenLevel
        {
            get => AtmosphereValues.Oxygen;
            set
            {
                AtmosphereValues.Oxygen = value;
                FindObjectOfType<SYSALIN.Network.ModelEventBus>()?.OnRoomOxygenLevelChanged?.Publish(this, value);
            }
        }

        /// <summary>
        /// The room's pressure; each setting is told on the model bus.
        /// </summary>
        public float _pressureLevel
        {
            get => AtmosphereValues.Pressure;
            set
            {
                AtmosphereValues.Pressure = value;
                FindObjectOfType<SYSALIN.Network.ModelEventBus>()?.OnRoomPressureChanged?.Publish(this, value);
            }
        }

        public float _temperatureLevel
        {
            get => AtmosphereValues.Temperature;
            set => AtmosphereValues.Temperature = value;
        }

        /// <summary>
        /// The other rooms that its collection's portals connect this room to.
        /// </summary>
        public List<Room> _adjacents
        {
            get
            {
                var adjacents = new List<Room>();
                if (RoomCollection == null || RoomCollection.Portals == null)
                {
                    return adjacents;
                }
                foreach (RoomPortal portal in RoomCollection.Portals)
                {
                    if (portal == null || portal.RoomConnections == null || !portal.RoomConnections.Contains(this))
                    {
                        continue;
                    }
                    foreach (Room other in portal.RoomConnections)
                    {
                        if (other != null && other != this && !adjacents.Contains(other))
                        {
                            adjacents.Add(other);
                        }
                    }
                }
                return adjacents;
            }
        }

        /// <summary>
        /// A room inside the ship that holds air.
        /// </summary>
        public bool IsRoomPressurized()
        {
            return !InSpace && _pressureLevel > 0f;
        }
    }
}
