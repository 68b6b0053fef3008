using System.Threading.Tasks;
using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// Where a celestial object's prefab is found among the resources.
    /// </summary>
    [System.Serializable]
    public class ExtraData_FilePath
    {
        public string filepath;

        /// <summary>
        /// The prefab at the path, or null when there is none.
        /// </summary>
        public Task<GameObject> LoadObjectTask()
        {
            return Task.FromResult(Resources.Load<GameObject>(filepath));
        }
    }
}
