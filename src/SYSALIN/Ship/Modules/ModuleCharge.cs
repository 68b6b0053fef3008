using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// One charge cell of a module and how full it is, from 0 to 1.
    /// </summary>
    [Serializable]
    public class ModuleCharge
    {
        public float Percent;
    }
}
