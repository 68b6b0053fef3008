using System.Collections.Generic;
using System.Linq;

namespace SYSALIN.Space.SpaceObjects
{
    /// <summary>
    /// The asset a space object was made from, named by its guid.
    /// </summary>
    public class SpaceObjectTemplate
    {
        public readonly GUIDUnion Guid;

        public SpaceObjectTemplate(GUIDUnion guid)
        {
            Guid = guid;
        }

        public GUIDUnion GetId() => Guid;

        /// <summary>
        /// Every live object made from the template with the given id.
        /// </summary>
        public static IEnumerable<AbstractCloneStarObject> Find(GUIDUnion id)
        {
            return UnityEngine.Object.FindObjectsOfType<AbstractCloneStarObject>().Where(o => o.GetGuid() == id);
        }
    }
}
