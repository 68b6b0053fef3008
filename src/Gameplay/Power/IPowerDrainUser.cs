/*
 * Something that draws power through a PowerDrain and reports whether it is powered.
 */
namespace Gameplay.Power
{
    public interface IPowerDrainUser
    {
        PowerDrain PowerDrain { get; set; }
        bool IsPowered { get; }
    }
}
