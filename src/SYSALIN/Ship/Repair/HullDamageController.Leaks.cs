using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Ship.Repair
{
    public partial class HullDamageController
    {
        /// <summary>
        /// True while no small breach (a leak) is open.
        /// </summary>
        public bool AreAllLeaksRepaired()
        {
            return NumberOfMinorBreaches() == 0;
        }

        /// <summary>
        /// True while a large breach is open.
        /// </summary>
        public bool HaveBreachesSpawned => NumberOfMajorBreaches() > 0;

        /// <summary>
        /// The breaches open now, small and large.
        /// </summary>
        public IEnumerable<HullBreach> HullBreaches => breaches.Where(breach => breach.CanTakeDamage);
    }
}
