using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    public partial class ShipHull
    {
        /// <summary>
        /// The space platform the hull belongs to: the one above it, else the one below it.
        /// </summary>
        public Gameplay.SpacePlatforms.SpacePlatform SpacePlatform
        {
            get
            {
                var platform = GetComponentInParent<Gameplay.SpacePlatforms.SpacePlatform>();
                return platform != null ? platform : GetComponentInChildren<Gameplay.SpacePlatforms.SpacePlatform>();
            }
        }
    }
}
