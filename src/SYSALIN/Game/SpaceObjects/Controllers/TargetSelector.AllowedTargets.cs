using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class TargetSelector
    {
        /// <summary>
        /// The kinds of targets the owner may attack.
        /// </summary>
        public List<AttackTargetType> AllowedAttackTargets = new List<AttackTargetType>();
    }
}
