namespace SYSALIN.Space
{
    /// <summary>
    /// The message sent to a damage dealer so it can show the damage it did to a craft.
    /// </summary>
    public class DamageStringEvent
    {
        public readonly float Damage;
        public readonly SpaceCraft Target;

        public DamageStringEvent(float damage, SpaceCraft target)
        {
            Damage = damage;
            Target = target;
        }

        public override string ToString()
        {
            return UnityEngine.Mathf.RoundToInt(Damage).ToString();
        }
    }
}
