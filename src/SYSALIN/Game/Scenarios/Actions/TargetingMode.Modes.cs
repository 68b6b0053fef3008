namespace SYSALIN.Game.Scenarios.Actions
{
    public partial class TargetingMode
    {
        /// <summary>
        /// An order's target is picked when it is sent: a healthy object of the client's sector.
        /// </summary>
        public const int Dynamic = 0;

        /// <summary>
        /// An order is sent without a target of its own; the craft keeps the one it has.
        /// </summary>
        public const int Generic = 1;

        /// <summary>
        /// Which of Dynamic and Generic this targeting uses.
        /// </summary>
        public int Mode = Dynamic;

        /// <summary>
        /// The mode as orders switch on it; no targeting set reads as Dynamic.
        /// </summary>
        public static implicit operator int(TargetingMode targetingMode)
        {
            return targetingMode?.Mode ?? Dynamic;
        }
    }
}
