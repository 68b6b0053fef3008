using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    public partial class PlayerEffectsController
    {
        /// <summary>
        /// Seconds a status stays on after the last hit that reported it.
        /// </summary>
        public const float STATUS_DURATION = 2f;

        private float _lastAsphyxiationTime = float.NegativeInfinity;
        private float _lastIrradiationTime = float.NegativeInfinity;

        /// <summary>
        /// True while the player was hit by lack of air within the status duration.
        /// </summary>
        public bool Asphyxiating => Time.time - _lastAsphyxiationTime < STATUS_DURATION;

        /// <summary>
        /// True while the player was hit by radiation within the status duration.
        /// </summary>
        public bool Irradiated => Time.time - _lastIrradiationTime < STATUS_DURATION;

        /// <summary>
        /// The player is being hurt by lack of air now.
        /// </summary>
        public void IsAsphyxiating()
        {
            _lastAsphyxiationTime = Time.time;
        }

        /// <summary>
        /// The player is being hurt by radiation now.
        /// </summary>
        public void IsIrradiated()
        {
            _lastIrradiationTime = Time.time;
        }
    }
}
