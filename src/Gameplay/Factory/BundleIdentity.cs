namespace Gameplay.Factory
{
    /// <summary>
    /// Which ingredient slots a bundle gathers.
    /// </summary>
    public enum BundleIdentity
    {
        All
    }
}
