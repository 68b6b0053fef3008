using System;
using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// The thrust and turn a fuel adds while it boosts the ship.
    /// </summary>
    [Serializable]
    public class FuelProperties
    {
        public Vector3 ForwardThrust;
        public Vector3 AngularThrust;
    }
}
