using Photon.Realtime;
using UnityEngine;

namespace SYSALIN.StarSystem.Orbits
{
    /// <summary>
    /// A celestial body that stations orbit, known across the network by its id.
    /// </summary>
    public class OrbitingCelestialBody : MonoBehaviour
    {
        public string BodyId;

        /// <summary>
        /// The body of the id in the scene; null when there is none.
        /// </summary>
        public static OrbitingCelestialBody Find(string bodyId)
        {
            if (string.IsNullOrEmpty(bodyId)) return null;
            foreach (var body in FindObjectsOfType<OrbitingCelestialBody>())
            {
                if (body.BodyId == bodyId) return body;
            }
            return null;
        }
    }

    /// <summary>
    /// Where a player is: the body they orbit and the station they are in.
    /// </summary>
    public class OrbitingCelestialBodyNode
    {
        public OrbitingCelestialBody TargetOrbitingCelestialBody;
        public string InNetworkStationId;
    }

    /// <summary>
    /// Reads where a player is from the properties the player carries in the room.
    /// </summary>
    public static class PlayerOrbitExtensions
    {
        public const string OrbitingBodyProperty = "OrbitingBody";
        public const string StationProperty = "Station";

        /// <summary>
        /// The body the player orbits and their station; null when the player says none.
        /// </summary>
        public static OrbitingCelestialBodyNode GetPlayerOrbitingCelestialBodyNode(this Player player)
        {
            if (player?.CustomProperties == null) return null;
            if (!player.CustomProperties.TryGetValue(OrbitingBodyProperty, out object bodyId) || !(bodyId is string id))
            {
                return null;
            }
            player.CustomProperties.TryGetValue(StationProperty, out object station);
            return new OrbitingCelestialBodyNode
            {
                TargetOrbitingCelestialBody = OrbitingCelestialBody.Find(id),
                InNetworkStationId = station as string
            };
        }
    }
}
