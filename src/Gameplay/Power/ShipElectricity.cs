using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// The electricity of a ship cell: the power providers plugged into it, each connected to the
    /// ship's power system while it is plugged in.
    /// </summary>
    public class ShipElectricity : MonoBehaviour
    {
        public readonly List<PowerProvider> Loads = new List<PowerProvider>();

        public void AddLoad(PowerProvider provider)
        {
            if (provider == null || Loads.Contains(provider))
            {
                return;
            }

            Loads.Add(provider);
            PowerSystem system = GetComponentInParent<PowerSystem>();
            if (system != null)
            {
                provider.ConnectToSystem(system);
            }
        }

        public void RemoveLoad(PowerProvider provider)
        {
            if (provider == null || !Loads.Remove(provider))
            {
                return;
            }

            if (provider.ConnectedToSystem != null)
            {
                provider.DisconnectFromSystem(provider.ConnectedToSystem);
            }
        }
    }
}
