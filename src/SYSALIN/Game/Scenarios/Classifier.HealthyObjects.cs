using System.Collections.Generic;
using System.Linq;
using SYSALIN.Space;

namespace SYSALIN.Game.Scenarios
{
    public partial class Classifier
    {
        public partial class ClassifierContext
        {
            /// <summary>
            /// The objects of the sector that are alive and have hit points left; none without a
            /// sector.
            /// </summary>
            public List<OrbitObject> GetHealthyObjects(GameSessionSector sector)
            {
                if (sector == null)
                {
                    return new List<OrbitObject>();
                }
                return sector.SpaceObjects.Where(o => o != null && !o.IsDead && o.HitPoints > 0f).ToList();
            }
        }
    }
}
