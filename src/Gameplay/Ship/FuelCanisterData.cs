using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// The kind of a fuel canister and the boost its fuel gives.
    /// </summary>
    [CreateAssetMenu(menuName = "SYSALIN/Ship/FuelCanisterData")]
    public class FuelCanisterData : ScriptableObject
    {
        public FuelProperties FuelProperties = new FuelProperties();
    }
}
