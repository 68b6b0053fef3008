using SYSALIN.Space;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// The spacecraft that collected this object, or null while it has not been collected.
        /// </summary>
        public SpaceCraft CollectedBy { get; private set; }

        /// <summary>
        /// A spacecraft collects this object: it leaves any carrier and is taken out of the
        /// world (deactivated), so detectors skip it from then on.
        /// </summary>
        public void PickUp(SpaceCraft spaceCraft)
        {
            this.ReleaseFromCarrier();
            this.CollectedBy = spaceCraft;
            this.gameObject.SetActive(false);
        }
    }
}
