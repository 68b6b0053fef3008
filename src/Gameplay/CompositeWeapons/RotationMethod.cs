namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// How a turret turns: with its own local rotation, which the seat follows, or straight in
    /// world space.
    /// </summary>
    public enum RotationMethod
    {
        Local,
        World
    }
}
