/*
 * A serializable command that holds the two orbit objects to patrol between and the waypoint type
 * to use; it only carries data and moves nothing itself.
 */
using System;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Order to patrol back and forth between two points.
    /// </summary>
    [Serializable]
    public class PatrolTwoPointsCommand : BaseCommand
    {
        public OrbitObject FirstPoint;
        public OrbitObject SecondPoint;
        public WayPointType PointType;

        public PatrolTwoPointsCommand(OrbitObject firstPoint, OrbitObject secondPoint, WayPointType pointType)
        {
            FirstPoint = firstPoint;
            SecondPoint = secondPoint;
            PointType = pointType;
        }
    }
}
