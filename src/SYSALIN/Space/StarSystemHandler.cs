using System;

namespace SYSALIN.Space
{
    /// <summary>
    /// What a star keeps for its system: the guard that defends it.
    /// </summary>
    [Serializable]
    public class StarSystemHandler
    {
        public OrbitObject StarGuard;
    }
}
