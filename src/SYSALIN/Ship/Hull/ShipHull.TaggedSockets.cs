using System.Linq;
using Gameplay.Tags;

namespace SYSALIN.Ship.Hull
{
    public partial class ShipHull
    {
        /// <summary>
        /// The hull's build sockets whose build box carries at least one of the tags.
        /// </summary>
        public BuildSocket[] GetAllSocketsWithTagsInclude(CsTag[] tags)
        {
            if (tags == null || tags.Length == 0)
                return new BuildSocket[0];
            return GetComponentsInChildren<BuildSocket>(true)
                .Where(socket => socket.CurrentBuildBox != null && tags.Any(tag => socket.CurrentBuildBox.HasTag(tag)))
                .ToArray();
        }
    }
}
