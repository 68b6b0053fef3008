using UnityEngine;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The kind of sector this object belongs to.
        /// </summary>
        [SerializeField] public SectorType SectorType;

        /// <summary>
        /// What kind of target this object makes for NPCs that scan for targets.
        /// </summary>
        [SerializeField] public AttackTargetType TargetType;

        private SectorTargetHealthController _sectorTargetHealthController;

        /// <summary>
        /// How this object stands as a sector target.
        /// </summary>
        public SectorTargetHealthController SectorTargetHealthController => _sectorTargetHealthController ??= new SectorTargetHealthController(this);
    }
}
