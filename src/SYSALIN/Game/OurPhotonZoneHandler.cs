/*
 * SetIsInZone adds a zone on entry and removes it on exit, so repeated calls with the same state
 * leave the shared set unchanged.
 */
using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// Which zones the local player is in.
    /// </summary>
    public static class OurPhotonZoneHandler
    {
        public static readonly HashSet<PhotonZoneLocation> Zones = new HashSet<PhotonZoneLocation>();

        public static void SetIsInZone(PhotonZoneLocation zone, bool isIn)
        {
            if (isIn)
            {
                Zones.Add(zone);
            }
            else
            {
                Zones.Remove(zone);
            }
        }
    }
}
