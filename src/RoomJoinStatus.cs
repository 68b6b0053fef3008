/// <summary>
/// Results of joining a room: Success is 0, and the other values are reasons the join failed.
/// </summary>
public enum RoomJoinStatus : int
{
    Success,
    RoomFull,
    RoomDoesNotExist,
    RoomIsPrivate,
    RoomIsNotCrossPlay
}
