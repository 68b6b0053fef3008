using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// The engine's top push per axis as pilot helpers read it: engine and booster power together,
    /// as ShipAutoTilt counts them.
    /// </summary>
    public partial class ShipEngine
    {
        public Vector3 GetAcceleration()
        {
            return EngineThrustPower + BoosterThrustPower;
        }

        public Vector3 GetRotationalSpeed()
        {
            return EngineTorquePower + BoosterTorquePower;
        }
    }
}
