using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Object
{
    public partial class BuildBox
    {
        /// <summary>
        /// What the box is for: the reference of what it builds.
        /// </summary>
        public class BuildBoxInfo
        {
            public CsObjectReference TargetReference;
        }

        public readonly BuildBoxInfo BuildBoxData = new BuildBoxInfo();

        /// <summary>
        /// The kinds of socket the box fits: the one of its build size.
        /// </summary>
        public IEnumerable<BuildSize> GetSocketTypes()
        {
            yield return GetBuildSize();
        }
    }
}
