/*
 * A controller for Drone objects that carries yaw momentum, maximum roll, damping and current-roll
 * state; CurrentRoll is kept out of Unity serialization.
 */
using System;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Space;
using SYSALIN.Utils.SimpleFsm;
using Debug = SYSALIN.Debug;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class DroneController : NpcController<Drone>
    {
        public FloatMomentum _yawMomentum;
        public float _maxRoll;
        public float _droneDamp; 

        [NonSerialized]
        public float CurrentRoll;

        public void FixedUpdate()
        {
        }

        public void UpdateRoll()
        {
        }
    }
}
