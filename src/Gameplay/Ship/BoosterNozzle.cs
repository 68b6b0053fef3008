using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// A booster nozzle of the ship's engine, holding the fuel canister put into it.
    /// </summary>
    public class BoosterNozzle : MonoBehaviour
    {
        public FuelCanister CurrentFuelCanister;
    }
}
