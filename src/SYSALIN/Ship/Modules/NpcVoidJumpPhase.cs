/*
 * The phases of an NPC void jump, stored as a byte.
 */
namespace SYSALIN.Ship.Modules
{
    public enum NpcVoidJumpPhase : byte
    {
        Inactive,
        SpinUp,
        Traveling,
        SpinDown,
        Rotating
    }
}
