using System;

namespace SYSALIN
{
    /// <summary>
    /// The local player's run state the debug tools set: the pani state, as a state and a step
    /// within it; listeners hear each change.
    /// </summary>
    public partial class PlayerStateService
    {
        public static PlayerStateService Get { get; } = new PlayerStateService();

        public int PaniState { get; private set; }
        public int PaniStep { get; private set; }

        public event Action<int, int> PaniStateChanged;

        public void SetPaniState(int state, int step)
        {
            PaniState = state;
            PaniStep = step;
            PaniStateChanged?.Invoke(state, step);
        }
    }
}
