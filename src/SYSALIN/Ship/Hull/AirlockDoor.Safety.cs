namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The airlock's safety as it applies to this door.
    /// </summary>
    public partial class AirlockDoor
    {
        /// <summary>
        /// While the safety is on, the door's buttons are ignored.
        /// </summary>
        public bool IsSafetyOn { get; set; }
    }
}
