using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// The background objects of each solar system, by the guid of its scene definition. The
    /// list asset that was loaded last is the one looked up.
    /// </summary>
    [CreateAssetMenu(fileName = "BackgroundObjects", menuName = "ScriptableObjects/BackgroundObjectList")]
    public class BackgroundObjectList : ScriptableObject
    {
        public List<Entry> list = new List<Entry>();

        public static BackgroundObjectList Instance { get; private set; }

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
            public List<BackgroundObjectPrefab> objectListB = new List<BackgroundObjectPrefab>();
        }
    }
}
