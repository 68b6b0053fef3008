using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// One portion of damage an NPC deals: how much, the NPC dealing it and the ability it came
    /// from.
    /// </summary>
    public class DamageInstance
    {
        public float Amount;
        public NpcAI Source;
        public object Ability;

        public static DamageInstance Instantiate(float amount, NpcAI source, object ability)
        {
            return new DamageInstance { Amount = amount, Source = source, Ability = ability };
        }

        /// <summary>
        /// Deals the damage to the target, with the NPC's object as the attacker; a missing
        /// target takes nothing.
        /// </summary>
        public void ApplyDamageTo(IDamageable target)
        {
            target?.ApplyRawDamage(Amount, Source != null ? Source.GetComponentInParent<OrbitObject>() : null);
        }
    }
}
