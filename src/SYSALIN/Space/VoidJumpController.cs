namespace SYSALIN.Space
{
    /// <summary>
    /// The sector a craft's void jump is set to take it to.
    /// </summary>
    public partial class VoidJumpController
    {
        /// <summary>
        /// The sector the jump leads to; null while none is set.
        /// </summary>
        public GameSessionSector Destination;

        public void RemoveDestination()
        {
            Destination = null;
        }
    }
}
