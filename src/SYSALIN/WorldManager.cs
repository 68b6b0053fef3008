using System.Collections.Generic;
using Gameplay.Atmosphere;
using SYSALIN.Client.Player;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace SYSALIN
{
    /// <summary>
    /// The world of the loaded level: its sun, the rooms one can spawn in, and the local player's
    /// character.
    /// </summary>
    public class WorldManager : MonoBehaviour
    {
        /// <summary>
        /// The local player's character in this world.
        /// </summary>
        public class PlayerReference
        {
            public PlayerCharacterCustomization Character;
        }

        /// <summary>
        /// The rooms of the level, each a point with a radius.
        /// </summary>
        public class SpawnArea
        {
            public List<RoomPoint> Rooms = new List<RoomPoint>();

            /// <summary>
            /// The first room whose radius holds the position; false when none does.
            /// </summary>
            public bool GetFirstContainingRoom(Vector3 position, out RoomPoint point)
            {
                foreach (RoomPoint room in Rooms)
                {
                    if (room != null && Vector3.Distance(room.transform.position, position) <= room.radius)
                    {
                        point = room;
                        return true;
                    }
                }

                point = null;
                return false;
            }
        }

        public PlayerReference LocalPlayer = new PlayerReference();
        public SpawnArea Spawn = new SpawnArea();
        public Light SunLight;

        /// <summary>
        /// The sun's shadow settings.
        /// </summary>
        public HDAdditionalLightData SunLightData => SunLight != null ? SunLight.GetComponent<HDAdditionalLightData>() : null;

        public void Awake()
        {
            ReferenceRegistry.WorldManager = this;
        }

        public void OnDestroy()
        {
            if (ReferenceRegistry.WorldManager == this)
            {
                ReferenceRegistry.WorldManager = null;
            }
        }
    }
}
