using System;

namespace Gameplay.Power
{
    /// <summary>
    /// The power a carryable battery holds, as a battery container is made from it.
    /// </summary>
    [Serializable]
    public class PowerResource
    {
    }
}
