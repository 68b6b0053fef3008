/*
 * Adds nothing to CarryablesSocket and is marked obsolete in favour of it.
 */
using System;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;

[Obsolete("Change to CarryablesSocket")]
public class TakeoverCarryableSocket : CarryablesSocket
{
}
