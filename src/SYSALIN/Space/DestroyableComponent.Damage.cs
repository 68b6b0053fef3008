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
    }
}
