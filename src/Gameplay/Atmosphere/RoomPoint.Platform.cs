using Gameplay.SpacePlatforms;
using UnityEngine;

namespace Gameplay.Atmosphere
{
    public partial class RoomPoint
    {
        /// <summary>
        /// The id of the space platform the point's anchor (or the point itself) stands on; -1 off
        /// any platform.
        /// </summary>
        public int SpacePlatformId
        {
            get
            {
                Transform at = Anchor != null ? Anchor : transform;
                SpacePlatform platform = at != null ? at.GetComponentInParent<SpacePlatform>() : null;
                return platform != null ? platform.SpacePlatformId : -1;
            }
        }
    }
}
