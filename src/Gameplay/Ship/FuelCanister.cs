using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// A canister of booster fuel, as put into a nozzle.
    /// </summary>
    public class FuelCanister : MonoBehaviour
    {
        public FuelCanisterData Data;
    }
}
