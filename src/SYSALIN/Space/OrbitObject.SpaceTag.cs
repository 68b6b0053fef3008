using UnityEngine.SceneManagement;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// This object's tag: the name of its sector (of its scene while it is in none) and its id.
        /// </summary>
        public SpaceTag Tag => new SpaceTag(Sector != null ? Sector.SectorName : gameObject.scene.name, GetId());
    }
}
