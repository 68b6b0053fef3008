using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// A background object of a sector: the prefab's resource path, its position (only the
    /// direction counts) and the name the placed object gets.
    /// </summary>
    [System.Serializable]
    public class BackgroundObjectPrefab
    {
        public string filepath;
        public Vector3 position;
        public string objectName;
    }
}
