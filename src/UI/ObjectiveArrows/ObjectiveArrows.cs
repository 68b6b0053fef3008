using System.Collections.Generic;
using UnityEngine;

namespace UI.ObjectiveArrows
{
    /// <summary>
    /// The arrows pointing from objects towards the sectors they head for, one per object, for the
    /// HUD to show.
    /// </summary>
    public static class ObjectiveArrows
    {
        /// <summary>
        /// One arrow: from which object, to which sector (its grid coordinates), how much it
        /// matters.
        /// </summary>
        public class SectorArrow
        {
            public Transform Source;
            public Vector3Int SectorLocation;
            public EArrowPriority Priority;
        }

        private static readonly List<SectorArrow> _arrows = new List<SectorArrow>();

        public static IReadOnlyList<SectorArrow> Arrows => _arrows;

        /// <summary>
        /// Shows an arrow from source to the sector; an object that has one already has it
        /// pointed at the sector with the new priority.
        /// </summary>
        public static void AddSectorArrow(Transform source, Vector3Int sectorLocation, EArrowPriority priority)
        {
            _arrows.RemoveAll(arrow => arrow.Source == null);
            SectorArrow existing = _arrows.Find(arrow => arrow.Source == source);
            if (existing == null)
            {
                existing = new SectorArrow { Source = source };
                _arrows.Add(existing);
            }
            existing.SectorLocation = sectorLocation;
            existing.Priority = priority;
        }
    }
}
