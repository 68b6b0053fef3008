namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Switching the fabricator's printing and recycling on and off.
    /// </summary>
    public partial class FabricatorModule
    {
        /// <summary>
        /// Allows or forbids one kind of fabrication on this fabricator's factory logic.
        /// </summary>
        public void SetFabricationAvailability(FabricationType type, bool available)
        {
            if (FactoryLogic == null)
            {
                return;
            }

            switch (type)
            {
                case FabricationType.Print:
                    FactoryLogic.CanPrint = available;
                    break;
                case FabricationType.Recycle:
                    FactoryLogic.CanRecycle = available;
                    break;
            }
        }
    }
}
