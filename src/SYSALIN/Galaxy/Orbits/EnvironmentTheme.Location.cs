using System.Collections.Generic;

namespace SYSALIN.Galaxy.Orbits
{
    public partial class EnvironmentTheme
    {
        /// <summary>
        /// The name of the place the theme dresses (e.g. "Rift"); its scene root is named after it.
        /// </summary>
        public string LocationName;

        /// <summary>
        /// Further prefabs of the theme, by their resource paths.
        /// </summary>
        public List<ExtraData_String> extraData_StrList = new List<ExtraData_String>();
    }
}
