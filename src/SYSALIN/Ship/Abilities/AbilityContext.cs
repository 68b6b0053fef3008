namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Base of the contexts passed to an ability when it runs: each kind carries the parameters
    /// and state of one way of running it (a fired projectile, a secondary fire action...).
    /// </summary>
    public abstract class AbilityContext
    {
    }
}
