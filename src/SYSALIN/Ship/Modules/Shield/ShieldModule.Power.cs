using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Shield;

namespace SYSALIN.Ship.Modules.Shield
{
    public partial class ShieldModule
    {
        /// <summary>
        /// Set while this client switches directions within its own module, so the values read
        /// from the stream are taken as they come.
        /// </summary>
        [System.NonSerialized]
        public bool _isSwitchingWithinModule;

        /// <summary>
        /// The module's carryable sockets; null while it has no socket provider.
        /// </summary>
        public List<CarryablesSocket> sockets => SocketProvider != null ? CarryablesSockets : null;

        /// <summary>
        /// Without power the shield goes off; with power a dynamic shield that is not a plugin
        /// follows it, as it does on Awake.
        /// </summary>
        public void OnChangePower(bool powered)
        {
            if (shieldConfig == null)
            {
                return;
            }

            if (!powered)
            {
                shieldConfig.IsShieldOn = false;
            }
            else if (!shieldConfig.IsPlugin && shieldConfig.ShieldControllerType == ShieldComponent.ControllerType.DynamicShield)
            {
                shieldConfig.IsShieldOn = true;
            }
        }
    }
}
