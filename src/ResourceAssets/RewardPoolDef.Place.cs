using UnityEngine;

namespace ResourceAssets
{
    public partial class RewardPoolDef
    {
        /// <summary>
        /// The pool's id: its asset's name.
        /// </summary>
        public string id => DisplayName;

        /// <summary>
        /// Where the pool's object stands.
        /// </summary>
        public Transform transform => component != null ? component.transform : null;
    }
}
