using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The object as the networked managers rank and sync it: whether it has a target, where it
    /// is in its star system, and which of its properties have been sent.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// True for a craft that has hostiles to go after.
        /// </summary>
        /// <summary>
        /// The transform of the object's outermost spatial parent (its own without one).
        /// </summary>
        public UnityEngine.Transform Root
        {
            get
            {
                var root = GetRootSpatialParent();
                return root != null ? root.transform : transform;
            }
        }

        public bool IsTargetAcquired => this is SpaceCraft craft && craft.Hostiles != null && craft.Hostiles.Count > 0;

        /// <summary>
        /// The object's place relative to its sector's star (the sector's centre without one).
        /// </summary>
        public StarSystemPosition StarSystemPosition
        {
            get
            {
                var star = Sector != null ? Sector.Star : null;
                return new StarSystemPosition(Position - (star != null ? star.Position : UnityEngine.Vector3.zero));
            }
        }

        /// <summary>
        /// Each synced property of the object and whether it has been sent since it changed.
        /// </summary>
        [System.NonSerialized] public Dictionary<string, bool> serializedProperties = new Dictionary<string, bool>();

        public IEnumerable<KeyValuePair<string, bool>> WhereIsSerialized() => serializedProperties;

        public void MarkSerialized(string property)
        {
            serializedProperties[property] = true;
        }
    }
}
