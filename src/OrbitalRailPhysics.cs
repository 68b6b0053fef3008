using System.Collections.Generic;

/// <summary>
/// The objects riding an orbital rail: each one enters when it is put on a rail and leaves when it
/// comes off; InAnyOrbit tells whether any is in orbit now.
/// </summary>
public static class OrbitalRailPhysics
{
    private static readonly HashSet<object> _inOrbit = new HashSet<object>();

    public static void EnterOrbit(object rider)
    {
        _inOrbit.Add(rider);
    }

    public static void LeaveOrbit(object rider)
    {
        _inOrbit.Remove(rider);
    }

    public static bool InAnyOrbit()
    {
        return _inOrbit.Count > 0;
    }
}
