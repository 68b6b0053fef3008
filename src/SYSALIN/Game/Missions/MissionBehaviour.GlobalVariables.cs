using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The named values a level designer hands to a behaviour.
    /// </summary>
    public abstract partial class MissionBehaviour
    {
        /// <summary>
        /// One named value of a behaviour.
        /// </summary>
        [Serializable]
        public class GlobalVariable
        {
            public string name;
            public object value;
        }

        /// <summary>
        /// The behaviour's named values, in the order they were set.
        /// </summary>
        public List<GlobalVariable> globalVariables = new List<GlobalVariable>();
    }
}
