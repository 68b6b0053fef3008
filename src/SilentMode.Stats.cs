public partial class SilentMode
{
    /// <summary>
    /// The stats silent mode's modifiers act on: the variance of the reactor, of bilium use, of
    /// heat per shot and of the overheat threshold (ids of their own, after StatType's), and the
    /// name of the collection each belongs to.
    /// </summary>
    public static class Game
    {
        public static class Stats
        {
            public static class Value
            {
                public const int ReactorVariance = 1001;
                public const int BiliumConsumptionVariance = 1002;
                public const int HeatPerShotVariance = 1003;
                public const int OverheatThresholdVariance = 1004;
            }

            public static class Tag
            {
                public const string Reactor = "Reactor";
                public const string BiliumConsumption = "BiliumConsumption";
                public const string HeatPerShot = "HeatPerShot";
                public const string OverheatThreshold = "OverheatThreshold";
            }
        }
    }
}
