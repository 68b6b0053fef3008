namespace Sapientia.Damage
{
    /// <summary>
    /// The kinds of damage skills can resist, by their numeric skill type.
    /// </summary>
    public enum DamageType
    {
        Kinetic,
        Heat
    }
}
