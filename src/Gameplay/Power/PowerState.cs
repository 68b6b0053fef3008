namespace Gameplay.Power
{
    /// <summary>
    /// How a power source or cell is running: off, working within its capacity, short of power
    /// (brownout) or drawn beyond it (overload).
    /// </summary>
    public enum PowerState
    {
        Off,
        Working,
        Brownout,
        Overload
    }
}
