using UnityEngine;

namespace Code.Gameplay
{
    /// <summary>
    /// This point's position kept inside a sector's playable area.
    /// </summary>
    public partial class SectorPoint
    {
        /// <summary>
        /// One of this point's positions in the sector (see GetRandomSectorPointPosition), pulled
        /// back onto the edge of the sector's playable radius when it lies beyond it; a sector
        /// without a radius leaves the position as it is.
        /// </summary>
        public Vector3 GetClippedPoint(GameSessionSector sessionSector)
        {
            if (sessionSector == null) return Vector3.zero;
            var position = GetRandomSectorPointPosition(sessionSector);
            float radius = sessionSector.SectorRadius;
            if (radius > 0f && position.magnitude > radius)
            {
                position = position.normalized * radius;
            }
            return position;
        }
    }
}
