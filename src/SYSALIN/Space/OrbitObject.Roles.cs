using System;

namespace SYSALIN.Space
{
    /// <summary>
    /// Role matching between orbit objects: an object's roles are its tags.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// True when this object carries every role (tag) that <paramref name="other"/> carries; an
        /// object without roles asks for none, so it always matches. A missing object matches
        /// nothing.
        /// </summary>
        public bool HasAllRolesFrom(OrbitObject other)
        {
            if (other == null) return false;
            var required = other.CsTags;
            if (required == null || required.Length == 0) return true;
            if (csTags == null) return false;
            foreach (var tag in required)
            {
                if (Array.IndexOf(csTags, tag) < 0) return false;
            }
            return true;
        }
    }
}
