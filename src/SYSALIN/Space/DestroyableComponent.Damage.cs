using Photon.Realtime;

namespace SYSALIN.Space
{
    public partial class DestroyableComponent
    {
        /// <summary>
        /// The player whose hit last damaged this part.
        /// </summary>
        [System.NonSerialized] public Player lastDamagingPlayer;

        /// <summary>
        /// Takes damage that its spacecraft passes on, noting the player who dealt it.
        /// </summary>
        public void ReceiveRawDamage(float damageGiven, OrbitObject attacker, Player killer)
        {
            lastDamagingPlayer = killer;
            ApplyRawDamage(damageGiven, attacker);
        }

        /// <summary>
        /// Takes <paramref name="amount"/> of damage from <paramref name="source"/>; the damage
        /// type does not change how much a part takes.
        /// </summary>
        public void Damage(float amount, Gameplay.Damage.DamageType damageType, OrbitObject source)
        {
            ApplyRawDamage(amount, source);
        }
    }
}
