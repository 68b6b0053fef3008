/*
 * Byte codes that identify network events. Codes 0x0 to 0x9 run in sequence, while PlayerKicked
 * stands apart at 0xCB, which is 203.
 */
namespace Networking.Events
{
    public enum NetworkEvent : byte
    {
        StartGame = 0x0,
        Parenting = 0x1,
        GameState = 0x2,
        CarryableInsertRequest = 0x3,
        CarryableReleaseRequest = 0x4,
        CarryableEjectRequest = 0x5,
        
        CarryableOperationResponse = 0x6,
        BeginScenario = 0x7,
        
        EndTallyScreen = 0x8,
        InteractionEvent = 0x9,
        
        PlayerKicked = 0xCB,
    }
}
