using System;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The helm's controls as the ship's effects and sounds read them: one axis for each way the
    /// pilot moves the ship, taken from the engine's input, and how fast the helm sounds follow.
    /// </summary>
    public partial class Helm
    {
        /// <summary>
        /// One way the pilot moves the ship: the direction it is pushed in now, and how fast and
        /// how strongly it moves.
        /// </summary>
        public class HelmAxis
        {
            public Func<Vector3> ReadAxis;

            public float Speed = 1f;

            public float Multiplier = 1f;

            public Vector3 Axis => ReadAxis != null ? ReadAxis() : Vector3.zero;
        }

        private HelmAxis _forward, _vertical, _strafe, _rotation, _pitch, _roll;

        /// <summary>
        /// Each axis reads the engine's input: forward, vertical and sideways thrust, yaw and
        /// pitch from the turn input; the engine takes no roll.
        /// </summary>
        public HelmAxis Forward => _forward ??= new HelmAxis { ReadAxis = () => new Vector3(0f, 0f, TranslationNow.z) };
        public HelmAxis Vertical => _vertical ??= new HelmAxis { ReadAxis = () => new Vector3(0f, TranslationNow.y, 0f) };
        public HelmAxis Strafe => _strafe ??= new HelmAxis { ReadAxis = () => new Vector3(TranslationNow.x, 0f, 0f) };
        public HelmAxis Rotation => _rotation ??= new HelmAxis { ReadAxis = () => new Vector3(0f, RotationNow.x, 0f) };
        public HelmAxis Pitch => _pitch ??= new HelmAxis { ReadAxis = () => new Vector3(RotationNow.y, 0f, 0f) };
        public HelmAxis Roll => _roll ??= new HelmAxis { ReadAxis = () => Vector3.zero };

        /// <summary>
        /// How fast the helm sounds follow the vertical, turning and sideways input, per second.
        /// </summary>
        public float HelmVerticalAdjustSpeed = 1f;
        public float HelmTurnAdjustSpeed = 1f;
        public float HelmHorizontalAdjustSpeed = 1f;

        /// <summary>
        /// True while a pilot is taking the helm.
        /// </summary>
        [NonSerialized]
        public bool _entering;

        /// <summary>
        /// How often a booster jump was asked for with no booster ready.
        /// </summary>
        [NonSerialized]
        public int improbableJumpCount;

        /// <summary>
        /// Raised with the object the ship flew to once it arrives there.
        /// </summary>
        public event Action<IOrbitObject> OnArrivedAtDestination;

        private Vector3 TranslationNow => Engine != null ? Engine.TranslationInput : Vector3.zero;

        private Vector2 RotationNow => Engine != null ? Engine.RotationInput : Vector2.zero;

        public void ArrivedAtDestination(IOrbitObject destination)
        {
            OnArrivedAtDestination?.Invoke(destination);
        }

        /// <summary>
        /// The pilot left the helm's chair: the ship's steering lets go and the helm stops being
        /// piloted.
        /// </summary>
        public void OnPlayerFreedChair()
        {
            ZeroOutSteering();
            SetIsPiloting(false);
        }

        /// <summary>
        /// A booster jump was asked for with no booster ready; it is counted and logged.
        /// </summary>
        public void ImprobableJump()
        {
            improbableJumpCount++;
            Debug.LogWarning($"{name}: a booster jump was asked for with no booster ready ({improbableJumpCount}).");
        }
    }
}
