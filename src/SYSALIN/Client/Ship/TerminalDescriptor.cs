namespace SYSALIN.Ship.Lib
{
    /// <summary>
    /// The kind of ship an object belongs to.
    /// </summary>
    public enum ShipType
    {
        Ship,
        EscapePod
    }

    /// <summary>
    /// The job of a ship terminal; the escape pod terminal ejects the pod and ends the game.
    /// </summary>
    public enum ShipTerminalType
    {
        Default,
        EscapePod
    }
}

namespace SYSALIN.Objects.Descriptors
{
    using SYSALIN.Ship.Lib;

    /// <summary>
    /// What a terminal is: the ship it stands on and its job.
    /// </summary>
    public class TerminalDescriptor
    {
        public ShipType ShipType;
        public ShipTerminalType ShipTerminalType;
    }
}
