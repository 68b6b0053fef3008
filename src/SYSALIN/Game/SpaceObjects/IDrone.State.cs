using System.Runtime.CompilerServices;

namespace SYSALIN.Game.SpaceObjects
{
    public partial interface IDrone
    {
        /// <summary>
        /// What the drone is doing; Idle until set.
        /// </summary>
        DroneState CurrentState
        {
            get => DroneStates.Get(this);
            set => DroneStates.Set(this, value);
        }
    }

    /// <summary>
    /// The state of each drone, kept beside it.
    /// </summary>
    public static class DroneStates
    {
        private class Box
        {
            public DroneState value;
        }

        private static readonly ConditionalWeakTable<IDrone, Box> states = new ConditionalWeakTable<IDrone, Box>();

        public static DroneState Get(IDrone drone)
        {
            return states.TryGetValue(drone, out var box) ? box.value : DroneState.Idle;
        }

        public static void Set(IDrone drone, DroneState state)
        {
            states.GetOrCreateValue(drone).value = state;
        }
    }
}
