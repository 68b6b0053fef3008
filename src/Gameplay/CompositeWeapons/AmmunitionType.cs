namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The kind of ammunition a magazine takes; a battery magazine takes type 1 by default.
    /// </summary>
    public enum AmmunitionType
    {
        Type1,
        Type2,
        Type3
    }
}
