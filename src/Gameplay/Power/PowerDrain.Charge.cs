namespace Gameplay.Power
{
    public partial class PowerDrain
    {
        /// <summary>
        /// The power the drain asks for.
        /// </summary>
        public int Amount => PowerWanted != null ? PowerWanted.Value : 0;

        /// <summary>
        /// Whether the drain is turned on.
        /// </summary>
        public bool IsEnabled => IsOn.Get();
    }
}
