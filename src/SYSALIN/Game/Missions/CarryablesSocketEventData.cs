namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The events of a carryables socket: a carryable put in (with the socket, the player and the
    /// carryable) or taken out (with the socket and the carryable).
    /// </summary>
    public class CarryablesSocketEventData
    {
        public const string OBJECT_INSERTED = "CarryablesSocket.ObjectInserted";
        public const string OBJECT_EJECTED = "CarryablesSocket.ObjectEjected";
    }
}
