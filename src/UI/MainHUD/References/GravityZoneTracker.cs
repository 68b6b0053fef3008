using System;

/// <summary>
/// Whether the local character stands in a gravity zone; raises the change.
/// </summary>
public class GravityZoneTracker
{
    private bool _hasGravity;

    public event Action<bool> eventGravityZoneChanged;

    public bool HasGravity
    {
        get => _hasGravity;
        set
        {
            if (_hasGravity == value)
            {
                return;
            }

            _hasGravity = value;
            eventGravityZoneChanged?.Invoke(value);
        }
    }
}
