namespace Gameplay.Factory
{
    /// <summary>
    /// How long the fabricator's steps take, in seconds, by fabricator tier: higher tiers work
    /// faster.
    /// </summary>
    public static class TimeConstants
    {
        public static readonly float[] FabricatorTierWaitDuration = { 12f, 10f, 8f, 6f, 5f };

        public static readonly float[] FabricatorTierWindupDuration = { 2f, 1.75f, 1.5f, 1.25f, 1f };

        public const float FabricatorTierPrintWindDownDuration = 1f;
    }
}
