using System;

/// <summary>
/// The stores an item can come from.
/// </summary>
[Flags]
public enum PlatformFlags
{
    NONE = 0,
    STEAM = 1 << 0,
    PLAYFAB = 1 << 1,
}
