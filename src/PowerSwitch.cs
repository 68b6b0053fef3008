using System;

/// <summary>
/// A sector's main power switch: on, cut off, or being restored; tells its listeners when it is
/// switched.
/// </summary>
public class PowerSwitch
{
    public enum PowerState
    {
        On,
        Off,
        Restore
    }

    public event Action<PowerState> StateChanged;

    private PowerState _state = PowerState.On;

    public PowerState State
    {
        get => _state;
        set
        {
            if (_state == value)
                return;
            _state = value;
            StateChanged?.Invoke(value);
        }
    }
}
