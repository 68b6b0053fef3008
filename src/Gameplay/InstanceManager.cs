namespace Gameplay
{
    /// <summary>
    /// The game's shared helpers that components reach without a reference of their own.
    /// </summary>
    public static class InstanceManager
    {
        public static QuickInfo QuickInfo { get; } = new QuickInfo();
    }
}
