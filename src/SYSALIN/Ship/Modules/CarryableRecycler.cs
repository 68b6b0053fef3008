using System;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A fabricator's recycler: the carryable put in for a mission, how many carryables its tank
    /// holds, and its Activating/Deactivating state, each raising its event when it changes.
    /// </summary>
    public class CarryableRecycler
    {
        public CarryableFactoryProcessState _state = CarryableFactoryProcessState.Idle;
        public CarryableObject _missionCarryable;

        public event Action<CarryableObject> MissionCarryableChangedEvent;
        public event Action<CarryableFactoryProcessState> RecycleStateChangedEvent;

        /// <summary>
        /// Number of carryables in the tank waiting to be recycled.
        /// </summary>
        public int CarryablesInTank { get; set; }

        public CarryableFactoryProcessState State
        {
            get => _state;
            set
            {
                if (_state == value)
                {
                    return;
                }
                _state = value;
                RecycleStateChangedEvent?.Invoke(value);
            }
        }

        /// <summary>
        /// The carryable put in the recycler; null when it is taken out.
        /// </summary>
        public CarryableObject MissionCarryable
        {
            get => _missionCarryable;
            set
            {
                if (_missionCarryable == value)
                {
                    return;
                }
                _missionCarryable = value;
                MissionCarryableChangedEvent?.Invoke(value);
            }
        }
    }
}
