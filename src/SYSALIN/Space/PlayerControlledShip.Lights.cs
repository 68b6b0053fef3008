using System;
using SYSALIN.Client.Combat;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the ship's lights hear of the ship: the damage it takes and its engine sounds.
    /// </summary>
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// The ship's engine sound emitter (scene value).
        /// </summary>
        public FMODUnity.StudioEventEmitter engineEvents;

        private Action<Damage> _onTakenDamage;

        /// <summary>
        /// Raised with each hit that does the ship damage.
        /// </summary>
        public event Action<Damage> onTakenDamage
        {
            add
            {
                if (_onTakenDamage == null)
                {
                    DamageReceived += RaiseTakenDamage;
                }

                _onTakenDamage += value;
            }
            remove
            {
                _onTakenDamage -= value;
                if (_onTakenDamage == null)
                {
                    DamageReceived -= RaiseTakenDamage;
                }
            }
        }

        private void RaiseTakenDamage(float amount, Vector3 point, OrbitObject source, Gameplay.Damage.DamageType type)
        {
            _onTakenDamage?.Invoke(new Damage(amount, type, DefenseType.None));
        }
    }
}
