using SYSALIN.Ship.Object;
using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// A carryable battery: the power it holds, and the container a charger socket made for it on
    /// its first insert (null until then).
    /// </summary>
    public class CarryableBattery : MonoBehaviour
    {
        [SerializeField] public PowerResource PowerResource = new PowerResource();

        [System.NonSerialized] public PowerResourceContainer PowerResourceContainer;
    }
}
