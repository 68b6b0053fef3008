using Gameplay.Factory;

namespace SYSALIN.Ship.Hull
{
    public partial class HomunculusAndBiomassSocket
    {
        private ResourceInventory _carryableInventory;

        /// <summary>
        /// What the socket holds as a count: one while it holds a carryable, none while empty,
        /// kept up to date from the first time it is asked for.
        /// </summary>
        public ResourceInventory carryableInventory
        {
            get
            {
                if (_carryableInventory == null)
                {
                    _carryableInventory = new ResourceInventory();
                    OnAcquireCarryable += (carrier, carryable, previous) => CountCarryables();
                    OnRemoveCarryable += (carrier, carryable) => CountCarryables();
                    CountCarryables();
                }

                return _carryableInventory;
            }
        }

        private void CountCarryables()
        {
            _carryableInventory.slots[0].ItemCount.Value = IsFull ? 1 : 0;
        }
    }
}
