using UnityEngine;

namespace Gameplay.Enhancements
{
    public partial class Enhancement
    {
        [SerializeField]
        public EnhancementType type;

        /// <summary>
        /// What kind of upgrade this is, as set on the enhancement.
        /// </summary>
        public EnhancementType Type => type;
    }
}
