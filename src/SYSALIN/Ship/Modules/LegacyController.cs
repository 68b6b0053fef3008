using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The controller of the legacy ship parts: it holds the resource prefab the parts spawn when
    /// they break a carryable down.
    /// </summary>
    public class LegacyController : MonoBehaviour
    {
        public MinedResource ResourcePrefab;
    }
}
