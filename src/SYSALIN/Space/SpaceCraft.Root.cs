using UnityEngine;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The craft's own transform, the one it moves by.
        /// </summary>
        public Transform Root => transform;
    }
}
