using Gameplay.Damage;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The player's music cues.
        /// </summary>
        public readonly PlayerMusic playerMusic = new PlayerMusic();

        /// <summary>
        /// Burns the player's character by the amount, as damage of the type.
        /// </summary>
        public void SendFireDamageMessage(float amount, DamageType damageType) => ApplyEnvironmentDamage(amount, damageType);

        /// <summary>
        /// Freezes the player's character by the amount, as damage of the type.
        /// </summary>
        public void SendFreezeDamageMessage(float amount, DamageType damageType) => ApplyEnvironmentDamage(amount, damageType);

        private void ApplyEnvironmentDamage(float amount, DamageType damageType)
        {
            var health = GetComponent<CustomCharacterHealth>();
            if (health != null)
            {
                health.ApplyHitDamage(amount, null, damageType, transform.position, transform.rotation);
            }
        }
    }
}
