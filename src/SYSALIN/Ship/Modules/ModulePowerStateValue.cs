using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module's power state as a value to follow: whether it is on now, and the handler told
    /// each time it changes.
    /// </summary>
    public class ModulePowerStateValue
    {
        public ModulePowerStateValue(CellModule module)
        {
            Val = module != null && module.IsOn;
            if (module != null)
            {
                module.OnPowerStateChanged += OnPowerStateChanged;
            }
        }

        public bool Val { get; private set; }

        public Action<bool> Handler;

        private void OnPowerStateChanged(bool isOn)
        {
            Val = isOn;
            Handler?.Invoke(isOn);
        }
    }
}
