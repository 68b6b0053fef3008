/*
 * Byte-sized twist states with explicit values: Idle 0, Warning 1, Active 2.
 */
namespace SYSALIN.Client.Quests.SectorTwists
{
    public enum TwistState : byte
    {
        Idle = 0,
        Warning = 1,
        Active = 2
    }
}
