using System;

namespace SYSALIN.Utils.SimpleFsm
{
    /// <summary>
    /// A transition's decision from a condition: optionally inverted, and optionally latched so
    /// that once it has held it keeps holding.
    /// </summary>
    public class BoolDecision
    {
        public readonly Func<bool> condition;
        public readonly bool invert;
        public readonly bool latch;
        public bool _latched;

        public BoolDecision(Func<bool> condition, bool invert, bool latch)
        {
            this.condition = condition;
            this.invert = invert;
            this.latch = latch;
        }

        public virtual bool Decide()
        {
            if (_latched)
                return true;
            bool result = condition != null && condition();
            if (invert)
                result = !result;
            if (result && latch)
                _latched = true;
            return result;
        }
    }
}
