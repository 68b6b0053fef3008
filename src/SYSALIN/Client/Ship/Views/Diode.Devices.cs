using System;
using SYSALIN.Ship.Modules;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode
    {
        /// <summary>
        /// Makes the diode show the module's power: lit while the module's power drain is on. The
        /// returned action stops following it.
        /// </summary>
        public Action AddPowerOnlyDevice(CellModule module)
        {
            var drain = module != null ? module.PowerDrain : null;
            if (drain == null)
            {
                return () => { };
            }

            UnityAction<bool> follow = SetPowerState;
            drain.onIsOnStateChanged.AddListener(follow);
            SetPowerState(drain.IsOn.Value);
            return () => drain.onIsOnStateChanged.RemoveListener(follow);
        }
    }
}
