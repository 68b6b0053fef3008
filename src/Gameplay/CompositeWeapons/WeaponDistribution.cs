namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// How a weapon's damage spreads over what it hits.
    /// </summary>
    public static class WeaponDistribution
    {
        public enum TYPE
        {
            /// <summary>One target takes the hit.</summary>
            Single,
            /// <summary>The hit spreads over the targets around the point.</summary>
            Splash,
            /// <summary>The hit goes through and strikes what lies behind.</summary>
            Piercing
        }
    }
}
