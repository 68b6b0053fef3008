using UnityEngine;

namespace ResourceAssets
{
    public partial class MonoBehaviourDef
    {
        /// <summary>
        /// The behaviour the definition holds.
        /// </summary>
        public MonoBehaviour GetAsset() => Asset;
    }
}
