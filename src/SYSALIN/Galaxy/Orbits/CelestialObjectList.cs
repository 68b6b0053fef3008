using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// The celestial objects of each solar system, by the guid of its scene definition: where
    /// each stands and which file holds its prefab. The list asset that was loaded last is the one
    /// looked up.
    /// </summary>
    [CreateAssetMenu(fileName = "CelestialObjects", menuName = "ScriptableObjects/CelestialObjectList")]
    public class CelestialObjectList : ScriptableObject
    {
        public List<Entry> list = new List<Entry>();

        public static CelestialObjectList Instance { get; private set; }

        public void OnEnable()
        {
            Instance = this;
        }

        /// <summary>
        /// The first entry with that guid; false when there is none or no list is loaded.
        /// </summary>
        public static bool TryForGuid(string guid, out Entry entry)
        {
            entry = Instance?.list.Find(e => e.guid == guid);
            return entry != null;
        }

        [System.Serializable]
        public class Entry
        {
            public string guid;
            public List<Position> positionList = new List<Position>();
        }

        [System.Serializable]
        public class Position
        {
            public string objectId;
            public string objectName;
            public Vector3 position;
            public ExtraData_FilePath extraData;
        }
    }
}
