namespace SYSALIN.Client.Ship.Interactions
{
    public partial class Grabbable
    {
        /// <summary>
        /// Applies a grab change: Dropped releases the carryable from whoever carries it.
        /// </summary>
        public void SetGrabChange(AbstractGrabbable.GrabChange change)
        {
            switch (change)
            {
                case AbstractGrabbable.GrabChange.Dropped:
                    var carryable = Carryable;
                    if (carryable != null)
                    {
                        carryable.ReleaseFromCarrier();
                    }
                    break;
            }
        }
    }
}
