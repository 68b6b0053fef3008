using System;

namespace SYSALIN.Game.Location
{
    public partial class PlayerLocationAnalyzer
    {
        /// <summary>
        /// True while the local player looks around freely from the helm.
        /// </summary>
        public bool IsShipControlFreeLook { get; private set; }

        /// <summary>
        /// Raised with the new state each time free look at the helm is switched on or off.
        /// </summary>
        public event Action<bool> ShipControlFreeLookChangedEvent;

        public void SetShipControlFreeLook(bool isFreeLookEnabled)
        {
            if (IsShipControlFreeLook == isFreeLookEnabled)
            {
                return;
            }

            IsShipControlFreeLook = isFreeLookEnabled;
            ShipControlFreeLookChangedEvent?.Invoke(isFreeLookEnabled);
        }
    }
}
