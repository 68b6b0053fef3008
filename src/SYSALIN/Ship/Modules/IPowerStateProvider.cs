using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A part whose power can be switched, telling its listeners when it changes.
    /// </summary>
    public interface IPowerStateProvider
    {
        bool IsPowerOn { get; set; }

        event Action<bool> OnPowerChange;
    }
}
