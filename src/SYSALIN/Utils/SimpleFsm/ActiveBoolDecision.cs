using System;

namespace SYSALIN.Utils.SimpleFsm
{
    /// <summary>
    /// A decision that can be switched off: it only holds while active.
    /// </summary>
    public class ActiveBoolDecision : BoolDecision
    {
        public bool IsActive;

        public ActiveBoolDecision(Func<bool> condition, bool invert, bool latch, bool active) : base(condition, invert, latch)
        {
            IsActive = active;
        }

        public override bool Decide()
        {
            return IsActive && base.Decide();
        }
    }
}
